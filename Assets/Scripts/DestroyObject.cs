/*
 * Destroys any object entering this trigger whose tag matches objectTag.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour {

    public string objectTag = "Enemy";


    void OnTriggerEnter ( Collider other  )
    {

        if (other.gameObject.tag == objectTag)
        {
            Destroy(other.gameObject);

        }
     }

}
