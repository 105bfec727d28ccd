/*
 * Drives the Game scene through the host and checks Node's board rules directly. GameTests opens
 * the menu, clicks through it to the Game scene with ToGame, then clicks cells by number and reads
 * the Board text after one frame. NodeTests builds boards cell by cell and calls IsAligned, IsFull
 * and Evaluate with no scene at all. Host.Start reopens the menu, so each game test starts from a
 * freshly made scene.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Nine seconds of frames let the intro finish before Play can be clicked. Each button then
    /// goes through MenuTests.Click, which fails if the button is hidden and runs two seconds after
    /// the click.
    /// </summary>
    static void ToGame(params string[] buttons)
    {
        Host.Start();
        Host.Run(9);
        foreach (string button in buttons)
            MenuTests.Click(button);
        Assert.Equal("Game", PlayerLoop.sceneName);
    }

    /// <summary>
    /// One frame of Host.Step lets behaviours react to the click. Cell n is row n / 6, column n %
    /// 6, so 22 is row 3, column 4.
    /// </summary>
    static string Play(string cell)
    {
        Assert.True(Host.Click(cell));
        Host.Run(Host.Step);
        return GameObject.Find("Board").GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>
    /// After O's first move the top row already holds two X, so the computer has moved before and
    /// after it. After cell 9, X holds cells 0 to 3.
    /// </summary>
    [Fact]
    public void SoloComputerPlaysFirstAndWinsAvoidingItsOwnThree()
    {
        ToGame("Play", "Continue", "Solo", "Facile");

        Assert.StartsWith("X X _ _ _ _ \n", Play("35"));
        Assert.StartsWith("X X _ X _ _ \n", Play("22"));
        Assert.Equal("X X X X _ _ \n_ _ _ O _ _ \n_ _ _ _ _ _ \n_ _ _ _ O _ \n_ _ _ _ _ _ \n_ _ _ _ _ O \nX wins", Play("9"));
    }

    /// <summary>
    /// These are the same moves as the Facile test, but at difficulty 3 the reply to 22 is X at
    /// cell 6 rather than cell 3.
    /// </summary>
    [Fact]
    public void SoloDifficultyIsTheSearchDepth()
    {
        ToGame("Play", "Continue", "Solo", "Difficile");

        Play("35");
        Assert.StartsWith("X X _ _ _ _ \nX _ _ _ _ _ \n", Play("22"));
    }

    /// <summary>
    /// The second click on cell 0 leaves the board unchanged and does not pass the turn, so O still
    /// places at 6. X's three at 0, 1, 2 ends the game as "O wins", and the later click on 30
    /// changes nothing.
    /// </summary>
    [Fact]
    public void DuoPlayersTakeTurnsAndThreeInARowLoses()
    {
        ToGame("Play", "Continue", "Duo");

        Play("0");
        Assert.StartsWith("X _ _ _ _ _ \n_ _ _ _ _ _ \n", Play("0"));
        Assert.StartsWith("X _ _ _ _ _ \nO _ _ _ _ _ \n", Play("6"));
        Play("1");
        Play("12");
        string won = Play("2");
        Assert.Equal("X X X _ _ _ \nO _ _ _ _ _ \nO _ _ _ _ _ \n_ _ _ _ _ _ \n_ _ _ _ _ _ \n_ _ _ _ _ _ \nO wins", won);
        Assert.Equal(won, Play("30"));
    }

    /// <summary>
    /// No cell is clicked: the frames that follow ToGame's last click are enough for the game to
    /// end.
    /// </summary>
    [Fact]
    public void IaComputerPlaysBothSidesToTheEnd()
    {
        ToGame("Play", "Continue", "Ia");

        string board = GameObject.Find("Board").GetComponent<TextMeshProUGUI>().text;
        Assert.Contains("X", board);
        Assert.Contains("O", board);
        Assert.True(board.EndsWith(" wins") || board.EndsWith("The board is full"), board);
    }

    /// <summary>
    /// The private search is called by reflection at depth 2 with the widest window. The first root
    /// child gets all 35 replies, while each later root child gets exactly one.
    /// </summary>
    [Fact]
    public void AlphaBetaCutoffCreatesNoLaterChildren()
    {
        Node root = new Node();
        typeof(Minmax).GetMethod("GenerateTreeAlphaBeta", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(new Minmax(), new object[] { root, 2, int.MinValue, int.MaxValue });

        Assert.Equal(35, root.children[0].children.Count);
        Assert.All(root.children.Skip(1), child => Assert.Single(child.children));
    }
}

public class NodeTests
{
    /// <summary>
    /// Marks each listed cell for one side, using row n / 6 and column n % 6.
    /// </summary>
    static Node Board(Node.State side, params int[] cells)
    {
        Node node = new Node();
        foreach (int cell in cells)
            node.board[cell / 6, cell % 6] = side;
        return node;
    }

    /// <summary>
    /// The winning sets are a row (7 to 10), a column (step 6), an anti-diagonal (step 5) and a
    /// diagonal (step 7). The scattered 0, 2, 4 give Empty.
    /// </summary>
    [Fact]
    public void FourInARowWinsForItsOwner()
    {
        Assert.Equal(Node.State.AI, Board(Node.State.AI, 7, 8, 9, 10).IsAligned());
        Assert.Equal(Node.State.Opponent, Board(Node.State.Opponent, 2, 8, 14, 20).IsAligned());
        Assert.Equal(Node.State.AI, Board(Node.State.AI, 3, 8, 13, 18).IsAligned());
        Assert.Equal(Node.State.Opponent, Board(Node.State.Opponent, 14, 21, 28, 35).IsAligned());
        Assert.Equal(Node.State.Empty, Board(Node.State.AI, 0, 2, 4).IsAligned());
    }

    /// <summary>
    /// Three in a row makes IsAligned name the other side. AI's diagonal 30, 25, 20 gives Opponent
    /// and scores -97. The opponent's column 6, 12, 18 gives AI and scores 101.
    /// </summary>
    [Fact]
    public void ThreeInARowLosesWithABonusForTheComputersOwn()
    {
        Node ownThree = Board(Node.State.AI, 30, 25, 20);
        Assert.Equal(Node.State.Opponent, ownThree.IsAligned());
        Assert.Equal(-97, ownThree.Evaluate(1));

        Node opponentThree = Board(Node.State.Opponent, 6, 12, 18);
        Assert.Equal(Node.State.AI, opponentThree.IsAligned());
        Assert.Equal(101, opponentThree.Evaluate(1));
    }

    [Fact]
    public void FullBoard()
    {
        Node full = Board(Node.State.AI, Enumerable.Range(0, 36).ToArray());
        Assert.True(full.IsFull());
        full.board[5, 5] = Node.State.Empty;
        Assert.False(full.IsFull());
    }

    /// <summary>
    /// A one-cell gap counts: AI's row 0, 1, 3 scores 20, and the opponent's column 5, 17, 23
    /// scores -50. A two-cell gap, as in 0, 1, 4, scores 0.
    /// </summary>
    [Fact]
    public void GappedThreeScoresInEvaluate()
    {
        Assert.Equal(20, Board(Node.State.AI, 0, 1, 3).Evaluate(1));
        Assert.Equal(-50, Board(Node.State.Opponent, 5, 17, 23).Evaluate(1));
        Assert.Equal(0, Board(Node.State.AI, 0, 1, 4).Evaluate(1));
    }
}
