/*
 * One trigger handler serves bombs, save points and stars on the track. A bomb is recognised by
 * its own object name and reacts only to the wheel colliders. Save points and stars are chosen by
 * Type and react only to the bike's body collider.
 */
using UnityEngine;

/// <summary>
/// On trigger enter2D.
/// Bike trigger  class .cs
/// </summary>
public class BikeTrigger : MonoBehaviour
{
    public Renderer savePointLight;
    public Light savePointLight2;
    public enum triggerType { isSavePoint, isStar};
    public triggerType Type;

	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        //Checking the Gameobject name for Bomb shape for Explosion Effect
        if (this.gameObject.name == "BombShape")
        {
           
            // Either wheel sets off the bomb: the bike explodes, a FireExplosion prefab from
            // Resources appears where the bomb's parent stood, and the parent is destroyed.
            if (col.gameObject.name == "coll_front_wheel" || col.gameObject.name == "coll_rear_wheel")
            {
                RBike.obj.Exploid();
                GameObject explosion = Instantiate(Resources.Load("FireExplosion")) as GameObject;

                explosion.transform.position = this.transform.parent.position;
                Destroy(this.transform.parent.gameObject);


                if (SoundManager.obj)
                {
                    SoundManager.obj.PlaySource2Clip(7, 0);
                }
           
            }
        }
        else if (col.gameObject.name == "BikeCollisionBody")  // checking the second condition for Savepoint and STAR
        {
            if (Type == triggerType.isSavePoint)
            {
                // The respawn point becomes this trigger's position.
                GameController.savepoint = transform.position;
                if (savePointLight)
                {
                    // The material turns white only while there is no light or it is not yet green,
                    // which means on the first pass through this save point.
                    if (!savePointLight2 || savePointLight2.color != Color.green)
                    {
                        savePointLight.material.color = Color.white;
                    }
                }
                if (savePointLight2)
                {
                    savePointLight2.color = Color.green;
                }
            }
            else if (Type == triggerType.isStar)
            {
                // Destroy takes effect at the end of the frame, so the star count below still runs
                // after this call.
                Destroy(this.transform.parent.gameObject);
                GameController.starsCollected++;
            }
        }
    }
}
