/*
 * Declares an empty Unity component; attaching it to an object changes nothing.
 */
using UnityEngine;


public class StoreKitGUIManager : MonoBehaviour
{
}
