// Stand-in for Prime31's MonoBehaviourGUI: the plain MonoBehaviour base of Bill_Manager.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
