/*
 * Destroys the GameObject carrying this component when ExecDestroy is called.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	public void ExecDestroy() {
		Destroy(this.gameObject);
	}
}
