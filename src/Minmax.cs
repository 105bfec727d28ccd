/*
 * Runs a game on a 6 by 6 board between X (the side called AI) and O, shows the board as text, and
 * picks computer moves with a depth-limited search. Start reads the mode from PlayerPrefs, and in
 * solo also the search depth. Update asks for a computer move each frame when it is the computer's
 * turn. Clicks and computer moves both go through Play, which keeps the turn, the text and the
 * game-over flag in step. The other search methods either score a tree already built into children
 * or build and score it in one pass; only GenerateTreeAlphaBeta is called here.
 */
using System;
using TMPro;
using UnityEngine;

public class Minmax : MonoBehaviour
{
    /// <summary>
    /// Running counts of leaves reached and nodes created, never reset between moves.
    /// </summary>
    int countLeaf = 0;
    int countNode = 1;
    /// <summary>
    /// Two plies holds in two-player and computer-play modes; in solo, Start replaces it with the
    /// saved Difficulty.
    /// </summary>
    int depthMax = 2;

    /// <summary>
    /// The live game. Searches work on a copy, so only Play changes it.
    /// </summary>
    Node current = new Node();
    /// <summary>
    /// As the menus save it: 0 is solo against the computer, 1 two players, 2 computer play.
    /// </summary>
    int mode;
    bool gameOver = false;
    TextMeshProUGUI boardText;

    // Start is called before the first frame update
    void Start()
    {
        mode = PlayerPrefs.GetInt("Mode");
        if (mode == 0)
        {
            depthMax = PlayerPrefs.GetInt("Difficulty");
        }
        boardText = GameObject.Find("Board").GetComponent<TextMeshProUGUI>();
        boardText.text = current.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // The computer is X in solo and plays both sides in computer play, one move a frame.
        if (!gameOver && ComputerToPlay())
        {
            Node root = new Node();
            Array.Copy(current.board, root.board, 36);
            root.isAITurn = current.isAITurn;

            // With depthMax 0 the root counts as a leaf and gets no children, so the loop below
            // plays nothing.
            GenerateTreeAlphaBeta(root, depthMax, int.MinValue, int.MaxValue);
            // Children are created in row-major order and pruned ones are never created. This
            // picks the lowest-index searched move whose score equals the root's. With O to move
            // in computer play, the root is a min node, so O takes the lowest-scoring move.
            foreach (Node child in root.children)
            {
                if (child.value == root.value)
                {
                    Play(child.indexCaseModified, true);
                    break;
                }
            }
        }
    }

    bool ComputerToPlay()
    {
        // Mode 1 never returns true, so every move comes from clicks. Mode 2 always does, so
        // clicks are refused. In solo the computer opens, because a fresh Node starts with
        // isAITurn true.
        return mode == 2 || (mode == 0 && current.isAITurn);
    }

    /// <summary>
    /// What each cell button calls, with the row-major cell index; ignored while the computer is
    /// to play.
    /// </summary>
    public void Play(int index)
    {
        Play(index, false);
    }

    void Play(int index, bool computer)
    {
        // Row-major index: for example, 14 gives row 2, column 2.
        int i = index / 6;
        int j = index % 6;
        // The computer flag must match whose turn it is. A click during the computer's turn and a
        // computer call during a human turn are both dropped.
        if (gameOver || computer != ComputerToPlay() || current.board[i, j] != Node.State.Empty)
        {
            return;
        }

        current.board[i, j] = current.isAITurn ? Node.State.AI : Node.State.Opponent;
        current.isAITurn = !current.isAITurn;
        boardText.text = current.ToString();

        // IsAligned also reports a line of three, credited to the other side, so a game can end on
        // three.
        Node.State winner = current.IsAligned();
        if (winner != Node.State.Empty)
        {
            gameOver = true;
            // The board text already ends with a newline, so the result lands on its own line.
            boardText.text += (winner == Node.State.AI ? "X" : "O") + " wins";
        }
        else if (current.IsFull())
        {
            gameOver = true;
            boardText.text += "The board is full";
        }
    }

    void GenerateTree(Node node, int depth)
    {
        // Builds the whole tree without scoring it. A node counts as a leaf when depth runs out or
        // a line decides the board.
        if (depth == 0 || node.IsAligned() != Node.State.Empty)
        {
            countLeaf++;
            return;
        }

        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (node.board[i, j] == Node.State.Empty)
                {
                    Node newNode = new Node();
                    Array.Copy(node.board, newNode.board, 36);
                    newNode.board[i, j] = node.isAITurn ? Node.State.AI : Node.State.Opponent;
                    newNode.isAITurn = !node.isAITurn;

                    // Here the depth field is plies from the root minus one. GenerateTreeAlphaBeta
                    // stores remaining depth instead, so Evaluate's depth term runs the other way
                    // for trees built here.
                    newNode.depth= depthMax - depth;
                    newNode.indexCaseModified = i * 6 + j;
                        
                    countNode++;
                    GenerateTree(newNode, depth - 1);
                    // Children are added after their subtree is built, but still in row-major
                    // order.
                    node.children.Add(newNode);
                }
            }
        }
    }

    int MinMax(Node node)
    {
        if(node.children.Count == 0)
        {
            // Leaves are scored with the depth stored at build time, which Evaluate adds to wins
            // and subtracts from losses.
            node.value = node.Evaluate(node.depth);
            return node.value;
        }

        if (node.isAITurn)
        {
            int value = int.MinValue;
            for(int i =0;i < node.children.Count; i++)
            {
                // X maximises and O minimises, because Evaluate scores from X's side.
                int res = MinMax(node.children[i]);
                if(res > value)
                {
                    value = res;
                }
            }
            node.value = value;
            return value;
        }
        else
        {
            int value = int.MaxValue;
            for (int i = 0; i < node.children.Count; i++)
            {
                int res = MinMax(node.children[i]);
                if (res < value)
                {
                    value = res;

                }
            }
            node.value = value;
            return value;
        }
    }

    int GenerateTreeMinMax(Node node, int depth)
    {
        if (depth == 0 || node.IsAligned() != Node.State.Empty)
        {
            // Same stopping test as GenerateTree, but every leaf gets its value in this same pass.
            node.value = node.Evaluate(node.depth);
            return node.value ;
        }

        if (node.isAITurn)
        {
            int value = int.MinValue;
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    if (node.board[i, j] == Node.State.Empty)
                    {
                        Node newNode = new Node();
                        Array.Copy(node.board, newNode.board, 36);
                        newNode.board[i, j] = node.isAITurn ? Node.State.AI : Node.State.Opponent;
                        newNode.isAITurn = !node.isAITurn;

                        newNode.depth = depthMax - depth;
                        newNode.indexCaseModified = i * 6 + j;

                        countNode++;
                        node.children.Add(newNode);

                        int res = GenerateTreeMinMax(newNode, depth - 1);
                        if (res > value)
                        {
                            value = res;
                        }
                    }
                }
            }
            node.value = value;
            return value;
        }
        else
        {
            int value = int.MaxValue;
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    if (node.board[i, j] == Node.State.Empty)
                    {
                        Node newNode = new Node();
                        Array.Copy(node.board, newNode.board, 36);
                        newNode.board[i, j] = node.isAITurn ? Node.State.AI : Node.State.Opponent;
                        newNode.isAITurn = !node.isAITurn;
                        newNode.depth = depthMax - depth;
                        newNode.indexCaseModified = i * 6 + j;

                        countNode++;
                        node.children.Add(newNode);

                        int res = GenerateTreeMinMax(newNode, depth - 1);
                        if (res < value)
                        {
                            value = res;
                        }
                    }
                }
            }
            node.value = value;
            return value;


        }
    }

    int AlphaBeta(Node node, int alpha, int beta)
    {
        if(node.children.Count == 0)
        {
            node.value = node.Evaluate(node.depth);
            return node.value;
        }

        if (node.isAITurn)
        {
            int value = int.MinValue;
            foreach (Node child in node.children)
            {
                int res = AlphaBeta(child, alpha, beta);
                value = Math.Max(value, res);

                // Fail-soft pruning: the returned value may lie outside the window. Once beta <=
                // alpha, the remaining children are skipped but stay in children with whatever
                // value they held.
                alpha = Math.Max(alpha, res);
                if (beta <= alpha)
                    break;
            }
            node.value = value;
            return value;
        }
        else
        {
            int value = int.MaxValue;
            foreach(Node child in node.children)
            {
                int res = AlphaBeta(child, alpha, beta);
                value = Math.Min(value, res);

                beta = Math.Min(beta, res);
                if (beta <= alpha)
                    break;
            }
            node.value = value;
            return value;
        }
    }

    int AlphaBetaMinMax(Node node, int alpha, int beta)
    {
        if (node.children.Count == 0)
        {
            node.value = node.Evaluate(node.depth);
            return node.value;
        }

        if (node.isAITurn)
        {
            int value = int.MinValue;
            for(int i =0;i< node.children.Count;i++)
            {
                int res = AlphaBetaMinMax(node.children[i], alpha, beta);

                value = Math.Max(value, res);
                // Raising alpha from the running value gives the same alpha as raising it from
                // res, since value is the maximum of the results so far.
                alpha = Math.Max(alpha, value);
                if (beta <= alpha)
                    break;
            }

            node.value = value;
            return value;
        }
        else
        {
            int value = int.MaxValue;
            for (int i = 0; i < node.children.Count; i++)
            {
                int res = AlphaBetaMinMax(node.children[i], alpha, beta);

                value = Math.Min(value, res);
                beta = Math.Min(beta, value);
                if (beta <= alpha)
                    break;
            }

            node.value = value;
            return value;
        }
    }

    int NegaMax(Node node, int alpha, int beta)
    {
        if(node.children.Count == 0)
        {
            node.value = node.Evaluate(node.depth);
            return node.value ;
        }

        int value = int.MinValue;
        foreach (Node child in node.children)
        {
            // Each child's score is negated and its window flipped and swapped, so one child
            // reaching beta ends the loop.
            value = Mathf.Max(value, -NegaMax(child, -beta, -alpha));

            if (value >= beta)
            {
                return value;
            }

            alpha = Math.Max(alpha, value);
        }

        return value;
    }

    int GenerateTreeAlphaBeta(Node node, int depth, int alpha, int beta)
    {
        if (depth == 0 || node.IsAligned() != Node.State.Empty)
        {
            node.value = node.Evaluate(node.depth);
            return node.value;
        }

        if (node.isAITurn)
        {
            int value = int.MinValue;
            // A cutoff leaves both loops, so no later row is searched.
            for (int i = 0; i < 6 && beta > alpha; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    if (node.board[i, j] == Node.State.Empty)
                    {
                        Node newNode = new Node();
                        Array.Copy(node.board, newNode.board, 36);
                        newNode.board[i, j] = node.isAITurn ? Node.State.AI : Node.State.Opponent;
                        newNode.isAITurn = !node.isAITurn;
                        // The child gets the remaining depth. With depthMax 3, an X win one move
                        // from the root is stored with depth 2 and scores 102, while a win found
                        // at the limit scores 100. Faster wins and slower losses score better.
                        newNode.depth = depth - 1;
                        newNode.indexCaseModified = i * 6 + j;
                        countNode++;
                        // The child is attached before it is searched, so after a cutoff only
                        // searched children remain for Update to choose from.
                        node.children.Add(newNode);

                        int res = GenerateTreeAlphaBeta(newNode, depth - 1, alpha, beta);
                        value = Math.Max(value, res);
                        // alpha rises only at X nodes and beta falls only at O nodes. Both are
                        // passed down, so each child inherits the window narrowed by its earlier
                        // siblings.
                        alpha = Math.Max(alpha, value);
                        if (beta <= alpha)
                            break;
                    }
                }
            }
            // If no cell was empty, value keeps its starting int.MinValue here, or int.MaxValue in
            // the O branch.
            node.value = value;
            return value;
        }
        else
        {
            int value = int.MaxValue;
            for (int i = 0; i < 6 && beta > alpha; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    if (node.board[i, j] == Node.State.Empty)
                    {
                        Node newNode = new Node();
                        Array.Copy(node.board, newNode.board, 36);
                        newNode.board[i, j] = node.isAITurn ? Node.State.AI : Node.State.Opponent;
                        newNode.isAITurn = !node.isAITurn;
                        newNode.depth = depth - 1;
                        newNode.indexCaseModified = i * 6 + j;
                        countNode++;
                        node.children.Add(newNode);

                        int res = GenerateTreeAlphaBeta(newNode, depth - 1, alpha, beta);
                        value = Math.Min(value, res);
                        beta = Math.Min(beta, value);
                        if (beta <= alpha)
                            break;
                    }
                }
            }
            node.value = value;
            return value;

        }
    }
}
