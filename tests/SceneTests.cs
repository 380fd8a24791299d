/*
 * Drives the main menu, learning-material, learning-items and theory-test scenes through Game
 * commands and compares their reported text. PlayerPrefs "Progress" links them: opening learning
 * material raises it to 1, passing the test to 2, and the menu unlocks buttons to match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu, learning and theory-test scenes, played through the example's commands.</summary>
public class SceneTests
{
    readonly Game game = new Game();

    static string Pictures(string name, params string[] sprites)
    {
        // One line per sprite, numbered from 1, e.g. Pictures("Icon", "Stop") gives Icon1: Stop
        // "Stop"; lines are joined with no trailing newline.
        return string.Join("\n", sprites.Select((sprite, i) => name + (i + 1) + ": " + sprite + " \"" + sprite + "\""));
    }

    [Fact]
    public void MainMenuUnlocksAButtonPerProgress()
    {
        PlayerPrefs.SetInt("Progress", 0);
        // With Progress 0 only the learning material is open; at 2 every button is.
        Assert.Equal("Learning Material: interactable\nTheory Test: locked\nDriving: locked", game.Execute("scene MainMenu"));
        PlayerPrefs.SetInt("Progress", 2);
        Assert.DoesNotContain("locked", game.Execute("scene MainMenu"));
    }

    [Fact]
    public void LearningMaterialOpensATopicThenAnItemsPage()
    {
        PlayerPrefs.SetInt("Progress", 0);
        game.Execute("scene LearningMaterial");
        Assert.Equal(1, PlayerPrefs.GetInt("Progress"));
        string items = Pictures("Icon", "BumpAhead", "GiveWay", "NoEntry", "NoParking");
        Assert.Equal(items + "\nDescription: closed", game.Execute("call LearningMaterialPanel.ButtonListner Icon3"));
        // The first press on the third icon reports the description closed; the second opens it
        // with that icon's item, NoEntry.
        Assert.Equal(items + "\nDescription: open: NoEntry(Clone) \"About NoEntry\"", game.Execute("call LearningMaterialPanel.ButtonListner Icon3"));
    }

    [Fact]
    public void LearningItemsPageForwardAndBackToTheTopics()
    {
        game.Execute("scene LearningItems");
        Assert.Equal(Pictures("Button", "BumpAhead", "GiveWay", "NoEntry", "NoParking"), game.Execute("call generateitems.changescenes Slot3"));
        string second = Pictures("Button", "NoUturn", "PedestrianCrossing", "SchoolZone", "SpeedLimit");
        Assert.Equal(second, game.Execute("call generateitems.updatenextbuttons"));
        // The third page fills only its first button; the other three keep the second page's
        // sprites, hence the reuse of the second page after its first line.
        Assert.Equal(Pictures("Button", "Stop") + second.Substring(second.IndexOf('\n')), game.Execute("call generateitems.updatenextbuttons"));
        Assert.Equal(second, game.Execute("call generateitems.updatepreviousbuttons"));
        Assert.StartsWith("Button1: BumpAhead", game.Execute("call generateitems.updatepreviousbuttons"));
        // Going back past the first items page returns to the topic list, whose first slot opens
        // the Amber page, and a previous-then-next round trip leaves that unchanged.
        Assert.Equal(Pictures("Button", "TrafficLights", "TrafficRules", "TrafficSign", "TricksofDriving"), game.Execute("call generateitems.updatepreviousbuttons"));
        Assert.StartsWith("Button1: Amber", game.Execute("call generateitems.changescenes Slot1"));
        game.Execute("call generateitems.updatepreviousbuttons");
        game.Execute("call generateitems.updatenextbuttons");
        Assert.StartsWith("Button1: Amber", game.Execute("call generateitems.changescenes Slot1"));
    }

    /// <summary>Ticks the shown question's right option, or the one after it, and submits it.</summary>
    string Answer(bool right)
    {
        // The correct option's object carries the answer tag and a name like Option3; the wrong
        // pick is the next option, with option % 4 + 1 wrapping 4 to 1.
        int option = int.Parse(GameObject.FindGameObjectWithTag("answer").name.Substring("Option".Length));
        game.Execute("pick " + (right ? option : option % 4 + 1));
        return game.Execute("call QuestionerPanel.OnClickedNextButton");
    }

    [Fact]
    public void QuestionerScoresAnAnswerAndDrawsANewQuestion()
    {
        // The second line of the output holds the question text, used below to check that a
        // different question is drawn.
        string first = game.Execute("scene Questioner").Split('\n')[1];
        Assert.Contains("Score: 1\nFeedback: Correct Answer!", Answer(true));
        string next = game.Execute("call QuestionerPanel.OnClickedOKButton");
        Assert.StartsWith("Question 2 of 40\nPlaceholder question", next);
        Assert.DoesNotContain(first, next);
        Assert.Contains("Score: 0\nFeedback: Wrong Answer! The Correct ans is  Right", Answer(false));
    }

    [Theory]
    [InlineData("right", "passed the test you got 16/40 (Driving interactable)", 2)]
    [InlineData("wrong", "failed the test you got 14/40 (Driving locked)", 1)]
    [InlineData("skip", "failed the test you got 15/40 (Driving locked)", 1)]
    public void QuestionerScoresQuestionFortyAndPassesAtSixteen(string last, string final, int progress)
    {
        PlayerPrefs.SetInt("Progress", 1);
        game.Execute("scene Questioner");
        for (int n = 1; n <= 39; n++)
        {
            // 27 right and 12 wrong answers leave the score at 15: the expected totals show a
            // right answer adds one, a wrong one takes one away and a skip leaves it, so only a
            // right fortieth reaches the pass mark of 16.
            Answer(n <= 27);
            game.Execute("call QuestionerPanel.OnClickedOKButton");
        }
        Assert.Contains(final, last == "skip" ? game.Execute("call QuestionerPanel.OnClickSkipButton") : Answer(last == "right"));
        Assert.Equal(progress, PlayerPrefs.GetInt("Progress"));
    }
}
