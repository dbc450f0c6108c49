using Core.Utils;
using UnityEngine;

/// <summary>
/// Base for objects driven by a 2D body that can be clicked.
/// </summary>
public class CrazyPhysicsObject : BaseBehaviour
{
    [SerializeField] protected Rigidbody2D m_body;

    #region Overrides

    protected virtual void OnMouseDown()
    {
    }

    #endregion Overrides
}
