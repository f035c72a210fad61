/*
 * Declares an empty Unity component with no fields, messages or methods.
 */
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
}
