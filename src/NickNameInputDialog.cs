/*
 * Empty component; its Start and Update methods do nothing.
 */
using UnityEngine;
using UI;

public class NickNameInputDialog : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
		
	}
}
