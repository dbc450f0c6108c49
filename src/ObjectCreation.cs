/*
 * Turns pointer drags into drawn lines. A press outside the pause button creates a line under
 * m_lineSpawn. While the button is held, pointer positions are added in the line's local space
 * unless the pointer is over a non-ball collider or the preview ray is blocked. Releasing
 * finalizes the line through Config, which makes it physical, and raises LineFinished. Input is
 * ignored while a popup is open or LevelManager reports game over. Every created line is kept in
 * m_lines and destroyed with this object.
 */
using System.Collections.Generic;
using Core.Audio;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ObjectCreation : BaseBehaviour
{
    /// <summary>
    /// Channel for the pencil sound, so that releasing the pointer can stop it by channel.
    /// </summary>
    public const int GAME_FX_CHANNEL = 6;

    public ObjectCreationLine m_lineGO;
    public LineRenderer m_faintLineGO;

    public Transform m_lineSpawn;
    public RectTransform m_pauseButton;
    public Text m_drawCount;

    private LineRenderer m_faintLine;
    private ObjectCreationLine m_currentLine;
    private List<ObjectCreationLine> m_lines;
    private bool m_isDrawing;
    private BoxCollider2D col;
    private int m_lineCount;
    private bool m_inside;
    /// <summary>
    /// A two-element array reused every frame for the preview segment's endpoints.
    /// </summary>
    private Vector3[] m_faintPositions = new Vector3[2];

    protected override void Start()
    {
        m_lines = new List<ObjectCreationLine>();
        // The preview line is created once and is active only while m_inside is true.
        m_faintLine = Instantiate(m_faintLineGO, m_lineSpawn);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // m_lines is null if Start never ran.
        if (m_lines != null)
        {
            for (int i = 0; i < m_lines.Count; i++)
            {
                Destroy(m_lines[i].gameObject);
            }
            m_lines.Clear();
        }

        if (m_faintLine)
            Destroy(m_faintLine.gameObject);
    }

    protected override void Update()
    {
        if (MonoSingleton<LevelManager>.Instance.IsGameOver() == false)
        {
            Draw();
        }

        // The debug label shows how many points the current line holds.
        if (m_currentLine != null && m_drawCount != null) { m_drawCount.text = "Draw Count: " + m_currentLine.GetPoints().Count; }
    }

    private GameObject CheckForObjectUnderMouse()
    {
        Vector2 aWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A ray with a zero direction returns the collider found at that point.
        RaycastHit2D hit = Physics2D.Raycast(aWorldPos, Vector2.zero);

        // Balls count as empty space, so drawing over a ball is allowed.
        if (hit.collider != null && hit.collider.gameObject.CompareTag("Ball"))
            return null;

        return hit.collider != null ? hit.collider.gameObject : null;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 1f);
        if (m_currentLine)
        {
            foreach (var c in m_currentLine.GetPoints())
            {
                Gizmos.DrawSphere(c, 10);
                Debug.Log(1);
            }
        }
    }

    private void Draw()
    {
        if (PopupBase.IsTherePopupActive() == false)
        {
            Vector2 aWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 screenPos = Input.mousePosition;

            // If a line is still current, because an earlier release happened over the pause
            // button, CreateNewLine keeps it and the stroke continues on that line. The sound
            // starts either way.
            if (Input.GetMouseButtonDown(0) && IsTouchDownOnUIObject(screenPos) == false)
            {
                m_isDrawing = true;
                CreateNewLine();
                MonoSingleton<AudioManager>.Instance.Play(AudioClips.PENCIL_SFX, GAME_FX_CHANNEL, 0, true, true, null, gameObject);
            }
            if (Input.GetMouseButton(0) && m_currentLine != null)
            {
                GameObject objectUnderMouse = CheckForObjectUnderMouse();

                // Points are added only when nothing is under the pointer and the preview ray is
                // clear. Once m_inside is set, adding stops until the ray clears or the button is
                // released.
                if (objectUnderMouse == null && m_inside == false)
                {
                    if (m_currentLine)
                    {
                        // Points are stored in the line's local space; DidGoThroughSomething
                        // converts them back to world space for its raycast.
                        Vector3 mouseToLocal = m_currentLine.transform.InverseTransformPoint(aWorldPos);

                        m_currentLine.UpdatePositions(mouseToLocal);
                    }
                }
                else if (m_currentLine.GetPoints().Count > 0)
                {
                    List<Vector2> points = m_currentLine.GetPoints();

                    // The preview runs from the last accepted point to the pointer, so a line
                    // begun over an obstacle waits for its first point.
                    m_faintPositions[0] = points[points.Count - 1];
                    m_faintPositions[1] = m_currentLine.transform.InverseTransformPoint(aWorldPos);
                    m_faintLine.SetPositions(m_faintPositions);

                    // This is true when a collider lies within 1 unit of the last point along the
                    // direction of the pointer.
                    m_inside = m_currentLine.DidGoThroughSomething(m_faintPositions);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // A release over the pause button leaves the line unfinished and still current.
                if (IsTouchDownOnUIObject(screenPos) == false)
                    StopDrawingLine();

                // The sound stops and the blocked state clears on every release, including one
                // over the pause button.
                MonoSingleton<AudioManager>.Instance.Stop(GAME_FX_CHANNEL);
                m_inside = false;
            }

            m_faintLine.gameObject.SetActive(m_inside);
        }
    }

    /// <summary>
    /// Finalizes the line, then clears the current line so the next press creates a new one.
    /// </summary>
    private void StopDrawingLine()
    {
        InitLine();
        m_currentLine = null;
        m_isDrawing = false;
    }

    /// <summary>
    /// Does nothing when there is no current line.
    /// </summary>
    private void InitLine()
    {
        if (m_currentLine)
        {
            m_currentLine.Config();
            GameEvents.SendLineFinished();
        }
    }

    /// <summary>
    /// Destroys every line and clears the current one, so the next press starts a new line.
    /// </summary>
    private void RemoveAllLines()
    {
        foreach (ObjectCreationLine line in m_lines)
        {
            Destroy(line.gameObject);
        }

        m_lines.Clear();
        m_currentLine = null;
    }

    protected virtual void CreateNewLine()
    {
        if (m_currentLine == null)
        {
            // m_lineCount counts the lines created, and never goes down when they are removed.
            m_lineCount++;
            m_currentLine = Instantiate(m_lineGO, m_lineSpawn);
            m_lines.Add(m_currentLine);
        }
    }

    /// <summary>
    /// Returns true when a popup is active or the point lies inside the pause button, tested
    /// through Camera.main.
    /// </summary>
    public bool IsTouchDownOnUIObject(Vector2 touchPos)
    {
        if (PopupBase.IsTherePopupActive() || RectTransformUtility.RectangleContainsScreenPoint(m_pauseButton, touchPos, Camera.main))
        {
            return true;
        }

        return false;
    }
}
