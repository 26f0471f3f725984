/*
 * Drives each memory game and the stored game records through Play, which feeds text commands to
 * the player and returns what it printed, then checks that output and the scripts' fields. The
 * records and Settings.gameType are statics shared by all tests, so the constructor empties the
 * one and sets the other to 0 before each test. Clicks, LoadCorsi and CorsiRound build command
 * lists, and AssertRecordAndBackKey ends a game test by checking its one saved record and the
 * Escape key.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one; without it, a
    /// record left by an earlier test would make the Single calls below throw.
    /// </summary>
    public GameTests()
    {
        GameSceneData.GetInstance().Clear();
        Settings.gameType = 0;
    }

    /// <summary>
    /// Sends one click per number, in the given order, in a single run and returns the joined
    /// output: prefix "Block" with 3 and 7 clicks Block3, then Block7.
    /// </summary>
    static string Clicks(string prefix, System.Collections.Generic.IEnumerable<int> numbers)
    {
        return Play.Run(numbers.Select(n => "click " + prefix + n).ToArray());
    }

    // the game's one record, and its back key
    static void AssertRecordAndBackKey(string game, int score)
    {
        var record = GameSceneData.GetInstance().Single();
        Assert.Equal(game, record.gameName);
        Assert.Equal(score, record.totalScore);
        Assert.Contains("scene NextCorsi", Play.Run("key Escape", "wait 0.1"));
    }

    [Fact]
    public void NumberMemoryGrowsOnRightDigitsAndEndsOnWrongOnes()
    {
        // Each wire links a button to the named handler before it is clicked; 2.5 s after BeginBtn
        // the first round is expected to show one digit, with sd at 0.5.
        var output = Play.Run("load NumberMemory", "wire SubmitBtn OnSubmit", "wire NextBtn beginGame", "wire TryAgain reset",
            "wire Back GoBack", "wait 0.1", "click BeginBtn", "wait 2.5", "show");
        var game = Play.Script<NumberMemory>();
        Assert.Single(game.sequenceNum);
        Assert.Contains("seqGen text \"" + game.sequenceNum[0] + " \"", output);
        Assert.Contains("sd value 0.5", output);
        // The input screen is still hidden 4.9 s after BeginBtn, and the next run waits 0.2 s more
        // before typing, so the digit display is expected to end between 4.9 and 5.1 s.
        Assert.Contains("inputscreen inactive", Play.Run("wait 2.4", "show"));

        output = Play.Run("wait 0.2", "show", "type inNumber " + string.Concat(game.sequenceNum), "click SubmitBtn", "show");
        Assert.Contains("displayscreen inactive", output);
        Assert.Contains("resulttext text \"Correct!!\"", output);
        Assert.Contains("finalLevel text \"1\"", output);
        Assert.Contains("time text \"5 s\"", output);
        Assert.Contains("Back inactive", output);

        Play.Run("click NextBtn", "wait 5.1");
        Assert.Equal(2, game.sequenceNum.Count);
        output = Play.Run("type inNumber 99", "click SubmitBtn", "show");
        Assert.Contains("resulttext text \"Game Over!!\"", output);
        Assert.Contains("NextBtn inactive", output);
        // TryAgain starts over at one digit; the final check expects a single record scoring 1
        // after this game over, the retry and one right answer.
        Play.Run("click TryAgain");
        Assert.Single(game.sequenceNum);
        output = Play.Run("wait 5.1", "type inNumber " + string.Concat(game.sequenceNum), "click SubmitBtn", "show");
        Assert.Contains("time text \"5 s\"", output);
        AssertRecordAndBackKey("Number Memory", 1);
    }

    [Fact]
    public void VerbalMemoryScoresRightAnswersAndEndsAfterThreeWrong()
    {
        Play.Run("load VerbalMemory", "wire yesBtn yesBtnClicked", "wire noBtn noBtnClicked", "wait 0.1", "call StartGame");
        var game = Play.Script<VerbalMemory>();
        Assert.Contains("generatedText text \"" + game.newWord + "\"", Play.Run("show"));
        // noBtn counts as right when newWord is already in generatedWord, and yesBtn when it is
        // not, so two right answers score 2; the next loop flips the choice to answer wrong three
        // times.
        for (var right = 0; right < 2; right++)
            Play.Run(game.generatedWord.Contains(game.newWord) ? "click noBtn" : "click yesBtn");
        Assert.Equal(2, game.score);
        for (var wrong = 0; wrong < 3; wrong++)
            Play.Run(game.generatedWord.Contains(game.newWord) ? "click yesBtn" : "click noBtn");
        var output = Play.Run("show");
        Assert.Contains("resultScreen\n", output);
        Assert.Contains("finalScore text \"2\"", output);
        Assert.Contains("lifeValue text \"0\"", output);
        AssertRecordAndBackKey("Verbal memory", 2);
    }

    [Fact]
    public void VisualMemoryGrowsTheGridAndEndsAfterThreeLives()
    {
        // The prefab supplies the PuzzleButton-tagged buttons the grid is built from; level 1
        // should give 9 of them, with 3 lit green, counted by the lines ending in that colour.
        var output = Play.Run("load VisualMemory", "prefab btn Button Image tag=PuzzleButton", "add puzzelfied GridLayoutGroup",
            "wait 0.1", "click startBtn", "wait 0.52", "show");
        var game = Play.Script<VisualMemory>();
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("PuzzleButton").Length);
        Assert.Contains("LevelText text \"1\"", output);
        Assert.Contains("LifeText text \"3\"", output);
        Assert.Equal(3, output.Split('\n').Count(l => l.EndsWith("colour 0,255,0")));
        Assert.Contains("is disabled", Play.Run("click " + game.generateNumberList[0]));

        // Each level waits 5.6 s for its display phase to end and then clicks every number in
        // generateNumberList; by level 3 the grid should hold 16 buttons in 4 columns.
        for (var level = 2; level <= 3; level++)
        {
            Play.Run("wait 5.6");
            Clicks("", game.generateNumberList);
            Assert.Contains("LevelText text \"" + level + "\"", Play.Run("wait 0.3", "show"));
        }
        Assert.Equal(16, GameObject.FindGameObjectsWithTag("PuzzleButton").Length);
        Assert.Equal(4, GameObject.Find("puzzelfied").GetComponent<UnityEngine.UI.GridLayoutGroup>().constraintCount);

        for (var lives = 3; lives > 0; lives--)
        {
            Play.Run("wait 5.6");
            // Takes the first three cells from 0 to 15 that are not in the list, so each round is
            // three wrong clicks; three such rounds use up the three lives.
            output = Clicks("", Enumerable.Range(0, 16).Where(n => !game.generateNumberList.Contains(n)).Take(3));
            output += Play.Run("show", "wait 0.3", "show");
            Assert.Contains("colour 0,0,0", output);
        }
        Assert.Contains("FinalLevelText text \"2\"", output);
        Assert.Matches("FinalTotalTime text \"\\d+s\"", output);
        Assert.Contains("GamePanel inactive", output);
        AssertRecordAndBackKey("Visual Memory", 2);
    }

    /// <summary>
    /// Waits 2 s plus 1.5 s per block (5 s for two blocks), so the whole sequence has been shown
    /// before clicking. The order is reversed when backward equals right: forward and right clicks
    /// as shown, forward and wrong reversed, backward and right reversed, backward and wrong as
    /// shown.
    /// </summary>
    static string CorsiRound(bool backward, bool right)
    {
        var game = Play.Script<GameSequence>();
        Play.Run("wait " + (2 + 1.5 * game.sequences.Count));
        var order = game.sequences.ToList();
        if (backward == right)
            order.Reverse();
        return Clicks("Block", order) + Play.Run("show");
    }

    static void LoadCorsi()
    {
        Play.Run(Enumerable.Range(1, 9).Select(n => "add Block" + n + " Button tag=Block")
            .Concat(new[] { "wire startButton startGame", "wait 0.1", "click startButton" }).ToArray());
    }

    [Fact]
    public void CorsiShowsTheSequenceAndEndsOnAWrongOrder()
    {
        Play.Run("load GameSequence");
        LoadCorsi();
        var game = Play.Script<GameSequence>();
        // Sleeps 1.1 s of real time, unlike the player's wait commands; the total time asserted
        // later is 00:01.
        System.Threading.Thread.Sleep(1100);
        Assert.Contains("Block" + game.sequences[0] + " disabled selected", Play.Run("wait 2.02", "show"));
        Assert.Contains("Block" + game.sequences[1] + " disabled selected", Play.Run("wait 1.5", "show"));

        Assert.Contains("score text \"2\"", CorsiRound(false, true));
        Assert.Equal(3, game.sequences.Count);
        Assert.Contains("is disabled", Play.Run("click Block" + game.sequences[0]));
        var output = CorsiRound(false, false);
        Assert.Contains("BlockPanel inactive", output);
        Assert.Contains("totalScore text \"2\"", output);
        Assert.Contains("totalTime text \"00:01\"", output);
        Assert.Equal("Corsi", GameSceneData.GetInstance().Single().gameName);
        Assert.Contains("scene 1", Play.Run("call stopGame"));
    }

    [Fact]
    public void CorsiChosenBackwardInSettingsWantsTheSequenceReversed()
    {
        // The game type chosen in the Settings scene carries over to the GameSequence loaded after
        // it, so the right answer is the reversed sequence.
        Play.Run("load Settings", "call selectGameType 1", "load GameSequence");
        LoadCorsi();
        Assert.Contains("Sequence Bakward", CorsiRound(true, true));
        Assert.Equal(3, Play.Script<GameSequence>().sequences.Count);
        Assert.Contains("ResultPanel\n", CorsiRound(true, false));
    }

    [Fact]
    public void RecordsConvertInOrder()
    {
        var when = new DateTime(2026, 1, 2, 3, 4, 5);
        GameSceneData.GetInstance().Add(new GameSceneData { gameName = "Corsi", totalTime = "00:12", totalScore = 4, playedTime = when });
        GameSceneData.GetInstance().Add(new GameSceneData { gameName = "Verbal memory", totalTime = "00:30", totalScore = 7, totalError = 3, playedTime = when });
        // Records come out in the order they were added, each name under the key gameId, and the
        // first record's unset totalError appears as 0; the expected times use the same DateTime
        // ToString.
        Assert.Equal("[{'gameId' : 'Corsi','totalTime' : '00:12','totalScore' : 4,'totalError' : 0,'playedTime' : '" + when + "'},"
            + "{'gameId' : 'Verbal memory','totalTime' : '00:30','totalScore' : 7,'totalError' : 3,'playedTime' : '" + when + "'}]",
            GameSceneData.ConvertToString());
    }
}
