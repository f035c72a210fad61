/*
 * An empty MonoBehaviour component that adds no fields, methods or behaviour.
 */
using UnityEngine;
using Prime31;


public class GameCenterEventListener : MonoBehaviour
{
}
