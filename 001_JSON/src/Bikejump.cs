/*
 * Makes objects jump. A body with a Rigidbody that collides with this one is pushed up every frame
 * for three seconds after its latest collision, and the Right Control key kicks this body upward.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Bike jump.cs
/// Bike jump class
/// </summary>
public class Bikejump : MonoBehaviour {

    GameObject obj;

    bool isjump;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Update
    /// </summary>
	void Update () 
    {
        // The 2000 force is applied once per frame while the flag is set, always to the object
        // from the most recent collision with a Rigidbody.
        if (isjump)
        {
            obj.GetComponent<Rigidbody>().AddForce(Vector3.up * 2000);
        }
        if (Input.GetKeyDown(KeyCode.RightControl))
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 10000);
        }
	
	}

     /// <summary>
    /// On Collision Enter
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        print("force");
        if (!col.gameObject.GetComponent<Rigidbody>())
            return;
        obj = col.gameObject;
        StopAllCoroutines();
        StartCoroutine(waitforforce());
    }

      /// <summary>
    /// waitforforce
    /// </summary>
    IEnumerator waitforforce()
    {
        isjump = true;
        yield return new WaitForSeconds(3f);
        isjump = false;
    }
}
