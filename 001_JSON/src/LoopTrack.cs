/*
 * Scrolls a row of track pieces left and wraps any piece that passes a left limit back to the
 * right, so the track appears endless.
 */
using UnityEngine;

public class LoopTrack : MonoBehaviour {
	public Transform[] Objects;
	float[] Startpos = new float[6];
	float[] Posz = new float[6];
	public int Limit;
	// Use this for initialization
	void Start () {
	}

	void Changepos(){
	}
	// Update is called once per frame
	void Update () {
	// The body indexes Objects 0 to 7 directly, so the array needs at least eight entries or it
	// throws.
	for (int i = 0; i < Objects.Length; i++ ){
	// A piece whose world x is at or below -400.292 is placed at local x 882.4983, taking its
	// current world y and z as its local y and z. For example, a piece at x -400.5 jumps to
	// 882.4983.
	if(Objects[0].transform.position.x <= (-400.292f) ) Objects[0].transform.localPosition = new Vector3( 882.4983f , Objects[0].transform.position.y , Objects[0].transform.position.z );
	if(Objects[1].transform.position.x <= (-400.292f) ) Objects[1].transform.localPosition = new Vector3( 882.4983f , Objects[1].transform.position.y , Objects[1].transform.position.z );
	if(Objects[2].transform.position.x <= (-400.292f) ) Objects[2].transform.localPosition = new Vector3( 882.4983f , Objects[2].transform.position.y , Objects[2].transform.position.z );
	if(Objects[3].transform.position.x <= (-400.292f) ) Objects[3].transform.localPosition = new Vector3( 882.4983f , Objects[3].transform.position.y , Objects[3].transform.position.z );
	if(Objects[4].transform.position.x <= (-400.292f) ) Objects[4].transform.localPosition = new Vector3( 882.4983f , Objects[4].transform.position.y , Objects[4].transform.position.z );
	if(Objects[5].transform.position.x <= (-400.292f) ) Objects[5].transform.localPosition = new Vector3( 882.4983f , Objects[5].transform.position.y , Objects[5].transform.position.z );
	if(Objects[6].transform.position.x <= (-400.292f) ) Objects[6].transform.localPosition = new Vector3( 882.4983f , Objects[6].transform.position.y , Objects[6].transform.position.z );
	if(Objects[7].transform.position.x <= (-400.292f) ) Objects[7].transform.localPosition = new Vector3( 882.4983f , Objects[7].transform.position.y , Objects[7].transform.position.z );
	// Moves this piece 0.5 units along its own x axis on every frame, with no deltaTime factor, so
	// the scroll speed follows the frame rate. The eight wrap checks above run once for each
	// piece.
	Objects[i].transform.Translate(-1f/2f, 0, 0);
	}
	}
}
