/*
 * When an object tagged Player collides with it, it stops that object's physics, shows the heart
 * and raises LevelComplete two seconds later.
 */
using System.Collections;
using Core.Utils;
using UnityEngine;

public class Star : BaseBehaviour
{
    public GameObject m_heartObject;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<Rigidbody2D>().simulated = false;
            m_heartObject.active = true;
            // The coroutine is started by its method name, so renaming Results requires changing
            // this string.
            StartCoroutine("Results");
        }
    }

    IEnumerator Results()
    {
        yield return new WaitForSeconds(2f);
        GameEvents.SendLevelCompleteEvent();
    }
}
