/*
 * Holds one board position of the search tree and the rules that judge it. IsAligned decides
 * whether a line settles the position and leaves a bonus behind. Evaluate reads that bonus right
 * after its own IsAligned call and turns the position into a score from X's side. ToString draws
 * the board as text, and search code fills value, depth, indexCaseModified and children.
 */
using System.Collections.Generic;
using UnityEngine;

public class Node
{
    /// <summary>
    /// Written only by IsAligned. A value of 4 marks a loss caused by X's own line of three.
    /// </summary>
    float bonus;

    public int value;
    public int depth;
    /// <summary>
    /// Row-major index of the cell filled to reach this node from its parent.
    /// </summary>
    public int indexCaseModified;

    public enum State
    {
        /// <summary>
        /// Empty is the enum default, so a new board starts with every cell empty.
        /// </summary>
        Empty,
        AI,
        Opponent
    }

    public State[,] board = new State[6, 6];
    /// <summary>
    /// X moves first on any fresh node.
    /// </summary>
    public bool isAITurn = true;

    public List<Node> children = new List<Node>();


    public bool IsFull()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (board[i, j] == State.Empty)
                {
                    return false;
                }
            }
        }
        return true;
    }


    public State IsAligned()
    {
        // Reset first, so a bonus from an earlier call cannot leak into this result.
        bonus = 0;

        // Cells are scanned row by row, and each cell tries the directions in a fixed order. The
        // first match decides the result, even if a line elsewhere would give another one.
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Four of one side in a line wins for that side. Each four-check comes before the
                // three-check for the same cell and direction, so a run of four starting here is
                // not read as three.
                if (board[i,j] != State.Empty && i < 3 && j < 3 && board[i,j] == board[i + 1, j + 1] && board[i,j] == board[i + 2, j + 2] && board[i, j] == board[i + 3, j + 3])
                {
                    return board[i,j];
                }

                // Three in a row wins for the other side. For example, X at (0,0), (1,1) and (2,2)
                // with (3,3) not X returns Opponent with bonus 4.
                if (board[i, j] != State.Empty && i < 4 && j < 4 && board[i, j] == board[i + 1, j + 1] && board[i, j] == board[i + 2, j + 2])
                {
                    if (board[i, j] == State.AI)
                    {
                        bonus = 4f;
                        return State.Opponent;
                    }
                    else
                    {
                        return State.AI;
                    }
                }

                // The anti-diagonal four runs down-left from its top cell, while the anti-diagonal
                // three runs up-right from its bottom cell.
                if (board[i, j] != State.Empty && i < 3 && j > 2 && board[i, j] == board[i + 1, j - 1] && board[i, j] == board[i + 2, j - 2] && board[i, j] == board[i + 3, j - 3])
                {
                    return board[i, j];
                }
                if (board[i, j] != State.Empty && i > 1 && j < 4 && board[i, j] == board[i - 1, j + 1] && board[i, j] == board[i - 2, j + 2])
                {
                    if (board[i, j] == State.AI)
                    {
                        bonus = 4f;
                        return State.Opponent;
                    }
                    else
                    {
                        return State.AI;
                    }
                }

                // Vertical and horizontal checks bound only the coordinate they move along.
                if (board[i, j] != State.Empty && i < 3 && board[i, j] == board[i + 1, j] && board[i, j] == board[i + 2, j] && board[i, j] == board[i + 3, j])
                {
                    return board[i,j];
                }

                if (board[i, j] != State.Empty && i < 4 && board[i, j] == board[i + 1, j] && board[i, j] == board[i + 2, j])
                {
                    if (board[i, j] == State.AI)
                    {
                        bonus = 4f;
                        return State.Opponent;
                    }
                    else
                    {
                        return State.AI;
                    }
                }

                if (board[i,j] != State.Empty && j < 3 && board[i,j] == board[i,j + 1] && board[i,j] == board[i,j + 2] && board[i,j] == board[i,j + 3])
                {
                    return board[i,j];
                }

                if (board[i, j] != State.Empty && j < 4 && board[i, j] == board[i, j + 1] && board[i, j] == board[i, j + 2])
                {   
                    if (board[i, j] == State.AI)
                    {
                        bonus = 4f;
                        return State.Opponent;
                    }
                    else
                    {
                        return State.AI;
                    }
                }

            }
        }
        // Empty means no line of three or more of either side; the board may still be full.
        return State.Empty;
    }

    public int Evaluate(int depth)
    {
        switch (IsAligned()) {
            case State.AI:
                // With depth 2, an X four scores 102 and an O four scores −102, while a loss from
                // X's own three gives −100 − 2 + 4 = −98.
                return 100 + depth;
            case State.Opponent:
                return -100 - depth + (int)bonus;
            default:

                // With no decided line, the first four-cell window that has three matching marks
                // and a gap in its second or third cell sets the score: 20 for X, −50 for O.
                // All-empty windows match the pattern but fall through, since neither return
                // applies.
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        if (i < 3 && j < 3 && board[i, j] == board[i + 1, j + 1] && board[i + 2, j + 2] == State.Empty && board[i, j] == board[i + 3, j +3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (i < 3 && j < 3 && board[i + 1, j + 1] == State.Empty && board[i, j] == board[i + 2, j + 2] && board[i, j] == board[i + 3, j + 3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }
                        // These anti-diagonal windows start at their bottom cell and run up and to
                        // the right.
                        if (i > 2 && j < 3 && board[i, j] == board[i - 1, j + 1] && board[i - 2, j + 2] == State.Empty && board[i, j] == board[i - 3, j + 3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (i > 2 && j < 3 && board[i - 1, j + 1] == State.Empty && board[i, j] == board[i - 2, j + 2] && board[i, j] == board[i - 3, j + 3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (i < 3 && board[i, j] == board[i + 1, j] && board[i + 2, j] == State.Empty && board[i, j] == board[i + 3, j])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (i < 3 && board[i + 1, j] == State.Empty && board[i, j] == board[i + 2, j] && board[i, j] == board[i + 3, j])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (j < 3 && board[i, j] == board[i, j + 1] && board[i, j + 2] == State.Empty && board[i, j] == board[i, j + 3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }

                        if (j < 3 && board[i, j + 1] == State.Empty && board[i, j] == board[i, j + 2] && board[i, j] == board[i, j + 3])
                        {
                            if (board[i, j] == State.AI)
                                return 20;

                            if (board[i, j] == State.Opponent)
                                return -50;
                        }
                    }
                }

                // Reached when there is no decided line and no gapped window.
                return 0; 
        }
    }

    public override string ToString()
    {
        
        // Each cell becomes one symbol and a space, and each row ends in a newline, giving six
        // lines of twelve characters.
        string result = "";

        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                switch (board[i, j])
                {
                    case State.Empty:
                        result += "_";
                        break;
                    case State.AI:
                        result += "X";
                        break;
                    case State.Opponent:
                        result += "O";
                        break;
                }
                result += " ";
            }
            result += "\n";
        }
        return result;
    }

}
