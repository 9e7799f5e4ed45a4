/*
 * Plays the game through Player the way a user would, by sending action lines to Player.Act and
 * reading the text from Player.Screen. Every test gets a new instance, whose constructor clears
 * PlayerPrefs and reloads the menu. Open instead seeds the prefs and walks to difficulty 3. Rows,
 * Parse and Answer read the practice examples off the canvas lines and work out their answers.
 * Answers reads the magic square's private masOtv through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that example/ builds, with the actions a player types, from cleared saved prefs.
/// </summary>
public class GameTests
{
    static readonly string[] Levels = { "LVL+", "LVL-", "LVL*", "LVL/", "LVL^", "LVLsqrt", "LVL#" };

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // xUnit makes a new instance for each test, so every test starts from a fresh menu.
        Player.Start();
    }

    static string Screen { get { return Player.Screen(); } }

    static void Do(params string[] lines)
    {
        // Act returns an empty message only when an active object took the line, so each step also
        // checks that its target was on screen.
        foreach (string line in lines) { Assert.Equal("", Player.Act(line)); }
    }

    static void Register()
    {
        Do("type name Ann", "type age 10", "click Reg");
    }

    /// <summary>
    /// A registered player with every level at 4 opens the mode at difficulty 3.
    /// </summary>
    static void Open(string mode)
    {
        // Setting Name skips registration. Start then rebuilds the menu so that it reads these
        // prefs, and the two forward clicks reach difficulty 3.
        PlayerPrefs.SetString("Name", "Ann");
        foreach (string level in Levels) { PlayerPrefs.SetInt(level, 4); }
        Player.Start();
        Do("click forward", "click forward", "click " + mode);
    }

    static string[] Rows()
    {
        // Keeps the lines after "canvas:" that begin with two spaces, with the indent trimmed.
        return Screen.Split('\n').SkipWhile(line => line != "canvas:").Skip(1)
            .TakeWhile(line => line.StartsWith("  ")).Select(line => line.Trim()).ToArray();
    }

    /// <summary>
    /// A practice row such as "1 2 plus 3 equals": the sign and the numbers before and after it.
    /// </summary>
    static (string sign, int left, int right) Parse(string row)
    {
        string[] words = row.Split(' ');
        // The sign is the first word that does not start with a digit, and the digit words on each
        // side are joined. So "1 2 plus 3 equals" gives plus, 12 and 3. The "0" prefix makes an
        // empty left side parse as 0, so "sqrt 4 9 equals" gives 0 and 49.
        int sign = Array.FindIndex(words, word => !char.IsDigit(word[0]));
        return (words[sign], int.Parse("0" + string.Concat(words.Take(sign))),
            int.Parse(string.Concat(words.Skip(sign + 1).TakeWhile(word => word != "equals"))));
    }

    static string Answer(string row)
    {
        (string sign, int left, int right) = Parse(row);
        switch (sign)
        {
            case "plus": return Convert.ToString(left + right);
            case "minus": return Convert.ToString(left - right);
            case "time": return Convert.ToString(left * right);
            case "division": return Convert.ToString(left / right);
            case "pow": return Convert.ToString(Math.Pow(left, right));
            // Any other sign is taken as sqrt, whose number follows it. Math.Pow and Math.Sqrt
            // return doubles, and a whole value such as 7.0 converts as "7".
            default: return Convert.ToString(Math.Sqrt(right));
        }
    }

    static string[] TypeRightAnswers()
    {
        string[] answers = Rows().Select(Answer).ToArray();
        // The answer from row i goes into field i + 1, so this relies on the rows and the six
        // fields being in the same order.
        for (int i = 0; i < 6; i++) { Do("type answer" + (i + 1) + " " + answers[i]); }
        return answers;
    }

    /// <summary>
    /// The square's answers, in row order as its fields.
    /// </summary>
    static int[] Answers(MagicQuadrant quadrant)
    {
        return (int[])typeof(MagicQuadrant).GetField("masOtv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(quadrant);
    }

    [Fact]
    public void FirstStartShowsRegistrationAndRegOpensTheMainMenu()
    {
        Assert.Contains("register\nname []\nage []\n(Reg)\n", Screen);
        Register();
        Assert.DoesNotContain("(Reg)", Screen);
        Assert.Contains("main\npriv: \nLVL_point: \nOne\n(plus)\n", Screen);
        Assert.Equal("Ann", PlayerPrefs.GetString("Name"));
        Assert.Equal("10", PlayerPrefs.GetString("age"));
    }

    [Fact]
    public void MenuGreetsThePlayerAndListsTheSevenLevels()
    {
        Register();
        PlayerPrefs.SetInt("LVL#", 2);
        // Going to a game and back rebuilds the menu, which then shows the LVL# value that was set
        // after registering.
        Do("click plus", "click menu");
        Assert.Contains("priv: Приветствую, Ann\nLVL_point: Сложение: 0\nВычитание: 0\nУмножение: 0\nДеление: 0\n" +
            "Квадрат: 0\nКорень: 0\nМагический квадрат: 2\n", Screen);
    }

    [Fact]
    public void ForwardAndBackStepTheDifficultyBetweenOneAndThree()
    {
        Open("plus");
        Do("click menu");
        Assert.Contains("\nOne\n", Screen);
        Assert.Equal(1, ActiveTtainingsLvl.difficulty);
        Assert.DoesNotContain("(back)", Screen);

        Do("click forward");
        Assert.Contains("\nTwo\n", Screen);
        Assert.Equal(2, ActiveTtainingsLvl.difficulty);
        Do("click forward");
        Assert.Contains("\nThree\n", Screen);
        Assert.Equal(3, ActiveTtainingsLvl.difficulty);
        // At difficulty 3 forward is no longer active, so Act finds nothing to take the click and
        // the difficulty stays at 3.
        Assert.NotEqual("", Player.Act("click forward"));
        Assert.Equal(3, ActiveTtainingsLvl.difficulty);

        Do("click back", "click back");
        Assert.Contains("\nOne\n", Screen);
        Assert.Equal(1, ActiveTtainingsLvl.difficulty);
        Assert.NotEqual("", Player.Act("click back"));
        Assert.Equal(1, ActiveTtainingsLvl.difficulty);
    }

    [Fact]
    public void ModeButtonsShowBySavedLevelAndMixedNeedsAllFour()
    {
        PlayerPrefs.SetString("Name", "Ann");
        foreach (string level in Levels) { PlayerPrefs.SetInt(level, 3); }
        PlayerPrefs.SetInt("LVL/", 2);
        PlayerPrefs.SetInt("LVLsqrt", 0);
        Player.Start();
        Assert.Contains("(plus)\n(minus)\n(time)\n(division)\n(mixed)\n(pow)\n(sqrt)\n(magic)\n", Screen);

        Do("click forward");
        // At difficulty Two, division (level 2) and sqrt (level 0) are hidden and have captions
        // instead. mixed is hidden too, because division is below 3.
        Assert.Contains("\nTwo\n(plus)\n(minus)\n(time)\n(pow)\n(magic)\ndivision_caption: Требцуется ур 3\n" +
            "mixed_caption: Требцуется ур 3\nsqrt_caption: Требцуется ур 3\n(forward)", Screen);

        PlayerPrefs.SetInt("LVL/", 3);
        Player.Start();
        Do("click forward");
        Assert.Contains("(division)\n(mixed)\n", Screen);
    }

    [Fact]
    public void EachModeButtonOpensItsSceneAndMenuReturnsThenQuitEnds()
    {
        Register();
        string[] modes = { "plus", "minus", "time", "division", "mixed", "pow", "sqrt", "magic" };
        for (int m = 0; m < 8; m++)
        {
            Do("click " + modes[m]);
            // Mode button m loads build index m + 1. From there, check and then menu load scene 0
            // again.
            Assert.Equal(m + 1, SceneManager.GetActiveScene().buildIndex);
            Assert.Contains("score: Очки: 0 / 6", Screen);
            Do("click check", "click menu");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }
        Do("click quit");
        // Player.quit is set only through Application.quitting, so this checks that the quit
        // button ends the game.
        Assert.True(Player.quit);
    }

    [Theory]
    [InlineData("plus")]
    [InlineData("minus")]
    [InlineData("time")]
    [InlineData("division")]
    [InlineData("mixed")]
    [InlineData("pow")]
    [InlineData("sqrt")]
    public void PracticePageShowsSixExamplesOfItsKind(string mode)
    {
        Open(mode);
        string[] rows = Rows();
        Assert.Equal(6, rows.Length);
        foreach (string row in rows)
        {
            (string sign, int left, int right) = Parse(row);
            Assert.Contains(sign, mode == "mixed" ? new[] { "plus", "minus", "time", "division" } : new[] { mode });
            Assert.InRange(left, 0, 999);
            Assert.InRange(right, 0, 999);
            Assert.EndsWith(" equals", row);
            // Division must come out exact, pow always squares, and the number under sqrt is a
            // perfect square.
            if (sign == "division") { Assert.True(right >= 1 && left % right == 0, row); }
            if (sign == "pow") { Assert.Equal(2, right); }
            if (sign == "sqrt") { Assert.Equal(0, Math.Sqrt(right) % 1); }
        }
    }

    [Theory]
    [InlineData("plus", "LVL+")]
    [InlineData("minus", "LVL-")]
    [InlineData("time", "LVL*")]
    [InlineData("division", "LVL/")]
    [InlineData("mixed", "LVL+ LVL- LVL* LVL/")]
    [InlineData("pow", "LVL^")]
    [InlineData("sqrt", "LVLsqrt")]
    public void CheckMarksAndScoresThenGivesANewPageOrRaisesTheLevel(string mode, string raised)
    {
        Open(mode);
        string[] answers = TypeRightAnswers();
        // A space or a leading zero is not the answer's text.
        Do("type answer5  " + answers[4], "type answer6 0" + answers[5], "click check");
        // A right field shows V before its text, and a wrong one shows "X " before it.
        for (int i = 0; i < 4; i++) { Assert.Contains("answer" + (i + 1) + " [V" + answers[i] + "]\n", Screen); }
        Assert.Contains("answer5 [X " + answers[4] + "]\nanswer6 [X " + answers[5] + "]\n", Screen);
        // The expected scores fit right answers minus wrong ones: 4 − 2 gives 2, and a later page
        // of 6 right gives 8.
        Assert.Contains("score: Очки: 2 / 6", Screen);

        // A second check brings a new page with empty fields and keeps the score.
        Do("click check");
        Assert.Contains("score: Очки: 2 / 6\nanswer1 []\n", Screen);
        TypeRightAnswers();
        Do("click check", "click check");
        // After the two checks the score is 8 and ok shows. Each prefs key of this mode goes from
        // 4 to 5, and the other keys stay at 4.
        Assert.Contains("score: Очки: 8 / 6\nok\n", Screen);
        foreach (string level in Levels) { Assert.Equal(raised.Split(' ').Contains(level) ? 5 : 4, PlayerPrefs.GetInt(level)); }
    }

    [Fact]
    public void MagicSquareShowsFourCellsThenScoresItsFiveFields()
    {
        Register();
        Do("click magic");
        Assert.Contains("\nfon1\n", Screen);
        Assert.DoesNotContain("fon2", Screen);
        Assert.DoesNotContain("fon3", Screen);
        MagicQuadrant quadrant = Object.FindObjectsOfType<MagicQuadrant>()[0];
        int[] answers = Answers(quadrant);
        int[] fields = Enumerable.Range(0, 9).Where(r => quadrant.fl[r].gameObject.active).ToArray();
        Assert.Equal(5, fields.Length);
        // The four hidden cells show as digit images: each digit d of a hidden cell's answer
        // becomes a sprite named d_1, in cell order, so 12 gives "1_1 2_1". Joining the rows with
        // spaces ignores where the lines break.
        Assert.Equal(string.Join(" ", Enumerable.Range(0, 9).Except(fields).SelectMany(r => answers[r].ToString().Select(d => d + "_1"))),
            string.Join(" ", Rows()));

        // The first open cell is left empty, so it is marked X and the other four V, and the score
        // is 4 − 1 = 3.
        foreach (int r in fields.Skip(1)) { Do("type cell" + (r + 1) + " " + answers[r]); }
        Do("click check");
        Assert.Contains("cell" + (fields[0] + 1) + " [X]\ncell" + (fields[1] + 1) + " [V]\n", Screen);
        Assert.Contains("score: Очки: 3 / 6", Screen);

        Do("click check");
        Assert.Contains("score: Очки: 3 / 6\nfon1\n", Screen);
        // The square is looked up again because the second check started a new round.
        quadrant = Object.FindObjectsOfType<MagicQuadrant>()[0];
        answers = Answers(quadrant);
        for (int r = 0; r < 9; r++)
        {
            if (quadrant.fl[r].gameObject.active) { Do("type cell" + (r + 1) + " " + answers[r]); }
        }
        Do("click check", "click check");
        Assert.Contains("score: Очки: 8 / 6\nok\n", Screen);
        // The prefs were cleared and the player has just registered, so after this round LVL# is
        // 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LVL#"));

        // A new round from the menu starts at zero again.
        Do("click menu", "click magic");
        Assert.Contains("score: Очки: 0 / 6", Screen);
    }

    [Fact]
    public void SwapButtonFlipsItsImage()
    {
        Register();
        Do("click swap");
        Assert.Contains("(swap: swap_two)", Screen);
        Do("click swap");
        Assert.Contains("(swap: swap_one)", Screen);
    }
}
