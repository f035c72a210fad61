/*
 * An empty subclass of MonoBehaviourGUI that declares no members and only inherits.
 */
using UnityEngine;
using Prime31;


public class GameCenterGUIManager : MonoBehaviourGUI
{
}
