// Stand-in for the EleckTek pause controller: the game only holds a reference to it.
using UnityEngine;

namespace EleckTek
{
	public class PauseController : MonoBehaviour
	{
	}
}
