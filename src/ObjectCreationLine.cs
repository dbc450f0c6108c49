/*
 * Holds one drawn stroke. While drawing, the body is kinematic and each new local-space point is
 * mirrored into the LineRenderer. Config thins the points down to the configured maxPoints, makes
 * the body dynamic with its mass, and fits a polygon collider that outlines the stroke at the
 * renderer's width.
 */
using System.Collections.Generic;
using Core.Utils;
using SpillzDropServerObjects;
using UnityEngine;

public class ObjectCreationLine : BaseBehaviour
{
	[SerializeField] protected LineRenderer m_LineRenderer = null;

	protected List <Vector2> m_points;

	public Rigidbody2D rb;
	public PolygonCollider2D col;

	public float mass = 0.5f;

	protected override void Awake()
	{
		m_points = new List<Vector2>();
		// Kinematic while drawing, so the stroke does not fall; Config switches this off.
		rb.isKinematic = true;
	}

	public void UpdatePositions(Vector2 point)
	{
		// List.Contains compares exactly and scans the whole list, so a pointer held still, or one
		// that returns to an exact earlier point, adds nothing.
		if (!m_points.Contains(point))
		{
			m_points.Add(point);
			m_LineRenderer.positionCount = m_points.Count;
			m_LineRenderer.SetPosition(m_LineRenderer.positionCount - 1, point);
		}
	}

	/// <summary>
	/// Replaces the list without updating the LineRenderer.
	/// </summary>
	public void SetPoints(List<Vector2> points)
	{
		m_points = points;
    }

	private void OnDrawGizmosSelected()
	{
    }

	public bool DidGoThroughSomething(Vector3[] points)
	{
        // The points are in this object's local space, so they are converted to world space before
        // the raycast.
        Vector2 pointFrom = transform.TransformPoint(points[0]);
        Vector2 pointTo = transform.TransformPoint(points[1]);
        Vector2 rayDirection = pointTo - pointFrom;
        RaycastHit2D hit = Physics2D.Raycast(pointFrom, rayDirection);

        // The ray has no length limit; only hits closer than 1 world unit count. For example, a
        // collider 0.4 away returns true and one 3 away returns false.
        if (hit.collider != null && hit.distance < 1f)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Drops the last two points and rewrites every renderer position; with fewer than two points
	/// RemoveAt throws.
	/// </summary>
	public void RemoveEnd()
	{
		m_points.RemoveAt(m_points.Count - 1);
		m_points.RemoveAt(m_points.Count - 1);
        m_LineRenderer.positionCount = m_points.Count;
        for (int i = 0; i < m_points.Count; i++)
		{
			m_LineRenderer.SetPosition(i, m_points[i]);
        }
	}

	public List<Vector2> GetPoints()
	{
		// Returns the live list rather than a copy, so callers read and can change its contents.
		return m_points;
	}

    public void Config()
    {
        var gameSettings = SpillzDropGameSettingsManager.Instance.GetGameSettings();

        // Example: 250 points with maxPoints 100 gives a ratio of 2.5 and keeps every third point
        // (indices 0, 3 … 249), 84 points in all. The final point is kept only when its index is a
        // multiple.
        if (m_points.Count > gameSettings.gameplaySettings.maxPoints)
        {
            float ratio = (float)m_points.Count / gameSettings.gameplaySettings.maxPoints;

            List<Vector2> newPoints = new List<Vector2>();
            int multiple = Mathf.CeilToInt(ratio);
            int counter = 0;

            for (int i = 0; i < m_points.Count; i++)
            {
                if (i % multiple == 0)
                {
                    newPoints.Add(m_points[i]);
        
                    // Positions are rewritten in place before positionCount shrinks; counter
                    // always stays below the old count.
                    m_LineRenderer.SetPosition(counter, m_points[i]);

                    counter++;
                }
            }

            m_LineRenderer.positionCount = newPoints.Count;

            m_points = newPoints;
        }

        rb.isKinematic = false;
        rb.mass = mass;
        col.enabled = true;
        SetCollision();
    }

    /// <summary>
    /// Builds a closed outline. Each segment's start point is offset by half the width along the
    /// segment's perpendicular: the lower point is put at the front of the list and the upper point
    /// at the end. The last point uses the final segment's perpendicular. For points (0,0) and
    /// (1,0) with width 0.2 the result is (1,-0.1), (0,-0.1), (0,0.1), (1,0.1). With fewer than two
    /// points the collider gets an empty array.
    /// </summary>
    private void SetCollision()
    {
        float width = m_LineRenderer.startWidth;
        List<Vector2> colPoints = new List<Vector2>();
        for (int i = 1; i < m_points.Count; i++)
        {
            Vector2 diff = m_points[i - 1] - m_points[i];
            Vector2 cross = Vector3.Cross(diff, Vector3.forward);

            Vector2 above = ((width / 2f * cross.normalized) + m_points[i - 1]);
            Vector2 below = (-(width / 2f) * cross.normalized) + m_points[i - 1];

            colPoints.Insert(0, below);
            colPoints.Add(above);

            if(i == m_points.Count - 1)
            {
                above = ((width / 2f * cross.normalized) + m_points[i]);
                below = (-(width / 2f) * cross.normalized) + m_points[i];

                colPoints.Insert(0, below);
                colPoints.Add(above);
            }
        }

        col.points = colPoints.ToArray();
    }
}
