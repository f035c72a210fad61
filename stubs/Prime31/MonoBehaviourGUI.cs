// Stand-in for Prime31's MonoBehaviourGUI: the base of its demo GUI managers, a MonoBehaviour
// (GameCenterGUIManager derives from it and draws nothing).
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
