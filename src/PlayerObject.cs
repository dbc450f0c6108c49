/*
 * A character that starts asleep and kinematic. It wakes when clicked, or on its first collision
 * while still kinematic; waking makes m_body dynamic and swaps the asleep sprite for the awake
 * one.
 */
using UnityEngine;

public class PlayerObject : CrazyPhysicsObject
{
    [SerializeField] SpriteRenderer m_asleep;
    [SerializeField] SpriteRenderer m_awake;

    #region Overrides

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnMouseDown()
    {
        m_body.bodyType = RigidbodyType2D.Dynamic;
        m_asleep.gameObject.SetActive(false);
        m_awake.gameObject.SetActive(true);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // The check means only the first collision wakes the body and sets its velocity.
        if (m_body.bodyType == RigidbodyType2D.Kinematic)
        {
            m_body.bodyType = RigidbodyType2D.Dynamic;
            m_asleep.gameObject.SetActive(false);
            m_awake.gameObject.SetActive(true);
            // The collision's relative velocity becomes the body's starting velocity.
            m_body.velocity = col.relativeVelocity;
        }
    }

    #endregion Overrides
}
