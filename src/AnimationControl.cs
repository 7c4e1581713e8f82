using UnityEngine;

public class AnimationControl : MonoBehaviour {

	// Shows the panel as the menus do: its Animator's "throw" set to 1.
	public void _animator () {
		GetComponent<Animator> ().SetInteger ("throw", 1);
	}
}
