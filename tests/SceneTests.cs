/*
 * Runs the smaller scenes through Play: two countdowns, the back navigation of two game scenes,
 * touch and tilt movement, and a board that places clones of a piece. Texts and positions are read
 * back from show output. The tilt test resets Input.acceleration because that value is shared.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void CountdownsShowEachSecondThenStartAndHide()
    {
        var output = Play.Run("load CountScript", "set countdownTime 3", "wait 0.02", "show", "wait 1", "show", "wait 1", "show",
            "wait 1", "show", "wait 1", "show");
        Assert.Contains("countdownDisplay text \"3\"", output);
        Assert.Contains("countdownDisplay text \"2\"", output);
        Assert.Contains("countdownDisplay text \"1\"", output);
        Assert.Contains("countdownDisplay text \"Start!\"", output);
        Assert.Contains("countdownDisplay inactive", output);

        // Starting from 2 s, the text reads 1.50 half a second later, shown to two decimals; after
        // 2.1 s in all the timer has run out and the text is empty.
        output = Play.Run("load CountDownScript", "set mainTimer 2", "wait 0.5", "show", "wait 1.6", "show");
        Assert.Contains("uiText text \"1.50\"", output);
        Assert.Contains("uiText text \"\"", output);
    }

    [Fact]
    public void GameScenesGoBackToSceneOne()
    {
        Assert.Contains("scene 1", Play.Run("load GameOneScript", "call SaveData"));
        Assert.Contains("scene 1", Play.Run("load GameOneScript", "key Escape", "wait 0.1"));
        Assert.Contains("scene 1", Play.Run("load GameTwo", "call back"));
        Assert.Contains("scene 1", Play.Run("load GameTwo", "key Escape", "wait 0.1"));
        // Without a back call or Escape, GameTwo stays in its scene.
        Assert.DoesNotContain("scene", Play.Run("load GameTwo", "wait 0.1"));
    }

    [Fact]
    public void RedFollowsATouch()
    {
        Assert.Contains("MoveByTouchRed at (120, 45, 0)", Play.Run("load MoveByTouchRed", "touch 120 45", "wait 0.02", "show"));
    }

    [Fact]
    public void ATouchPicksTheObjectItHitsAndMovesThePlayerElsewhere()
    {
        var output = Play.Run("load MoveByTouch", "add red_boy Collider", "add player Collider",
            "touch 300 200", "wait 0.02", "touch 0 0", "wait 0.02", "touch 50 60", "wait 0.02", "show");
        // The first touch should move the player to (300, 200), and the last should move red_boy
        // to (50, 60).
        Assert.Contains("player at (300, 200, 0)", output);
        Assert.Contains("red_boy at (50, 60, 0)", output);
    }

    [Fact]
    public void TheBoardPlacesTheBlueGirlUnderColorField()
    {
        Play.Run("load ColorField", "add blue_girl Piece", "wait 0.1");
        var board = Play.Script<ColorField>();
        // Clones are told apart by the "(Clone)" suffix that Unity adds to instantiated names.
        Assert.Equal(4, PlayerLoop.objects.FindAll(o => o.name.EndsWith("(Clone)")).Count);
        Assert.Equal("blue_girl(Clone)", board.pieces[1, 1].name);
        Assert.Same(board.transform, board.pieces[1, 1].transform.parent);
        Assert.Equal("(-1, 0, -1)", board.pieces[1, 1].transform.position.ToString());
    }

    [Fact]
    public void MemoMovesAndFacesTheWayThePhoneTilts()
    {
        var output = Play.Run("load memoScript", "add memoScript Rigidbody2D", "tilt 0", "wait 0.5", "show", "tilt 0.5", "wait 1", "show");
        Assert.Contains("memoScript\n", output);
        Assert.Contains("memoScript at (2.5, 0, 0)\n", output);
        // At tilt 0.5 memoScript moved 2.5 in 1 s; at tilt -0.5 for 0.4 s it moves back 1.0 to
        // 1.5, and its x scale flips to -1.
        Assert.Contains("memoScript at (1.5, 0, 0) scale (-1, 1, 1)", Play.Run("tilt -0.5", "wait 0.4", "show"));
        Input.acceleration = new Vector3();
    }
}
