using UnityEngine;

public class Scroller : MonoBehaviour {

	Vector3 startPosition;
	public float scrollSpeed;
	public float tileSizeZ = 1f;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Wraps into [0, tileSizeZ), so the offset restarts every tile. It is applied along world
		// up.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position= startPosition + Vector3.up * newPosition;

	}
}
