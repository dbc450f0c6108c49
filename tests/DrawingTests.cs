using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Drawing lines, and what blocks it.</summary>
public class DrawingTests : GameTest
{
    /// <summary>Seven points left of the host's box obstacle, then the pointer onto the box.</summary>
    static readonly string[] Stroke = { "down 100 1200", "move 150 1200", "move 200 1200", "move 250 1200", "move 300 1200", "move 350 1200", "move 400 1200" };

    [Fact]
    public void ADragDrawsOneLineThatBecomesABodyOnRelease()
    {
        ServeEdited(settings => settings["gameplaySettings"]["maxPoints"] = 3);
        Play();
        int finished = 0;
        GameEvents.BasicDelegate onFinished = () => finished++;
        GameEvents.LineFinished += onFinished;

        Run("down 420 1200", "move 420 1200");
        Assert.Empty(Find<ObjectCreationLine>().GetPoints());
        Run(Stroke);
        ObjectCreationLine line = Find<ObjectCreationLine>();
        Assert.Equal(7, line.GetPoints().Count);
        Assert.Equal("Draw Count: 7", Field<Text>(Find<ObjectCreation>(), "m_drawCount").text);
        Assert.True(line.rb.isKinematic);

        Run("move 420 1200");
        Assert.Equal(7, line.GetPoints().Count);
        Assert.True(Field<LineRenderer>(Find<ObjectCreation>(), "m_faintLine").gameObject.activeSelf);

        Run("up 420 1200");
        GameEvents.LineFinished -= onFinished;
        Assert.Single(All<ObjectCreationLine>());
        Assert.Equal(new List<Vector2> { new Vector2(100, 1200), new Vector2(250, 1200), new Vector2(400, 1200) }.Select(ToWorld), line.GetPoints());
        Assert.Equal(6, line.col.points.Length);
        Assert.Equal(RigidbodyType2D.Dynamic, line.rb.bodyType);
        Assert.Equal(0.5f, line.rb.mass);
        Assert.Equal(1, finished);
        Assert.False(Field<LineRenderer>(Find<ObjectCreation>(), "m_faintLine").gameObject.activeSelf);
    }

    static Vector2 ToWorld(Vector2 screen) { return Camera.main.ScreenToWorldPoint(screen); }

    [Fact]
    public void PopupsThePauseButtonAndTheEndOfTheLevelBlockDrawing()
    {
        Play();
        Run("call GameplayScreen ShowExtraBallsPopUp");
        Run(Stroke);
        Assert.Empty(All<ObjectCreationLine>());

        Run("up 400 1200", "call PopUpExtraBalls OnClosePressed", "down 100 2400", "move 150 2400");
        Assert.Empty(All<ObjectCreationLine>());

        Run("up 150 2400", "ball in", "ball in", "ball in");
        Run(Stroke);
        Assert.Empty(All<ObjectCreationLine>());
    }
}
