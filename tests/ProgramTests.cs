/*
 * Drives the console grid program end to end by feeding scripted standard input to its entry point
 * and checking the captured output, and checks Solver's rotation, neighbour detection and printing
 * directly. Run swaps the console streams around each call and restores them afterwards. Row
 * rebuilds the expected text of one table row.
 */
using System;
using System.IO;
using procon_square_POC;
using Xunit;

namespace procon_square_POC.Tests
{
    // Every test here swaps the console, so they stay in one class and never run in parallel.
    public class ProgramTests
    {
        private const string Prompt = "Enter x y size to rotate (e.g., 0 0 4) OR (D x y) to detect neighbour: ";

        /// <summary>
        /// Runs Main once to completion on the given input and returns everything it wrote.
        /// </summary>
        private static string Run(string input)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                // Main is static, so the target is null, and it receives an empty argument array.
                typeof(Solver).Assembly.EntryPoint!.Invoke(null, new object[] { Array.Empty<string>() });
            }
            finally
            {
                // Restoring the streams in finally keeps a failing run from leaving later tests
                // writing into a dead StringWriter.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        /// <summary>
        /// Each printed row is followed by two spacer lines holding only a tab and a bar.
        /// </summary>
        private static string Row(int i, params int[] values) =>
            $"{i}\t|" + string.Join("", Array.ConvertAll(values, v => v + "\t")) + Environment.NewLine
            + "\t|" + Environment.NewLine + "\t|" + Environment.NewLine;

        [Fact]
        public void Start_PrintsStartingGridAsTableThenPrompt()
        {
            string nl = Environment.NewLine;
            string expected = "\t|0\t1\t2\t3\t" + nl + new string('-', 60) + nl
                + Row(0, 6, 3, 4, 0) + Row(1, 1, 5, 3, 5) + Row(2, 2, 7, 0, 6) + Row(3, 1, 2, 7, 4)
                + nl + Prompt;

            Assert.Equal(expected, Run(""));
        }

        [Fact]
        public void Rotate_TurnsBlockClockwiseAndPrintsNewTable()
        {
            string output = Run("0 0 2\n");

            // Everything before the prompt is the starting table, so only the table printed after
            // the command is searched. Rotating the top-left 2x2 block {6,3},{1,5} clockwise gives
            // {1,6},{5,3}.
            string table = output.Substring(output.IndexOf(Prompt) + Prompt.Length);
            Assert.Contains(Row(0, 1, 6, 4, 0) + Row(1, 5, 3, 3, 5) + Row(2, 2, 7, 0, 6), table);
        }

        [Fact]
        public void Detect_NamesMatchingNeighbourOrNone()
        {
            // After that rotation, cell (1,1) holds 3. Its right neighbour is also 3, while the
            // cells above (6), left (5) and below (7) differ. Cell (0,0) holds 1, and no side
            // touching it matches, so lowercase d also works.
            string output = Run("0 0 2\nd 1 1\nD 0 0\n");

            Assert.EndsWith(Prompt + "Matching neighbour found on the Right." + Environment.NewLine
                + Prompt + "No matching neighbour found." + Environment.NewLine + Prompt, output);
        }

        [Fact]
        public void Mistakes_PrintMessageAndPromptAgain()
        {
            string nl = Environment.NewLine;
            // The double space makes four fields. A 4x4 grid has no row 4, and a size 2 block at
            // 3,3 would reach index 4.
            string output = Run("0  0 2\nD a 1\n1 2 q\nD 4 0\n3 3 2\n");

            Assert.EndsWith(Prompt + "Invalid input. Please enter three values separated by spaces." + nl
                + Prompt + "Invalid format" + nl
                + Prompt + "Invalid input. Please enter three integers separated by spaces." + nl
                + Prompt + "Invalid input. The cell must lie inside the grid." + nl
                + Prompt + "Invalid input. The block must lie inside the grid." + nl + Prompt, output);
        }

        [Fact]
        public void End_BlankLineOrEndOfInputQuits()
        {
            // The split count is the number of prompts. A blank line ends the loop after the first
            // prompt, while end of input ends it after the second.
            Assert.Equal(1, Run("  \n0 0 2\n").Split(Prompt).Length - 1);
            Assert.Equal(2, Run("0 0 2\n").Split(Prompt).Length - 1);
        }
    }

    public class SolverTests
    {
        [Fact]
        public void ToString_GivesTabSeparatedRows()
        {
            Solver solver = new Solver(new int[,] { { 1, 2 }, { 3, 4 } });

            Assert.Equal("1\t2\t" + Environment.NewLine + "3\t4\t" + Environment.NewLine, solver.ToString());
        }

        [Fact]
        public void Rotate_OddSizeKeepsCentreAndOffsetBlockLeavesRestAlone()
        {
            Solver odd = new Solver(new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });
            odd.Rotate(0, 0, 3);
            Assert.Equal(new int[,] { { 7, 4, 1 }, { 8, 5, 2 }, { 9, 6, 3 } }, odd.Grid);

            Solver offset = new Solver(new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });
            offset.Rotate(1, 1, 2);
            // The block {5,6},{8,9} becomes {8,5},{9,6}.
            Assert.Equal(new int[,] { { 1, 2, 3 }, { 4, 8, 5 }, { 7, 9, 6 } }, offset.Grid);
        }

        [Fact]
        public void Detect_Neighbour_FirstMatchWinsInOrderTopLeftDownRight()
        {
            Solver ones = new Solver(new int[,] { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } });
            // Taking the first index as the row, these expectations give 2 when a top neighbour is
            // present and 1 when the top is missing but a left one is. In a corner, 4 is given for
            // the cell below, and 3 for a lone right neighbour.
            Assert.Equal(2, ones.Detect_Neighbour(1, 1));
            Assert.Equal(1, ones.Detect_Neighbour(0, 1));
            Assert.Equal(4, ones.Detect_Neighbour(0, 0));
            Assert.Equal(3, new Solver(new int[,] { { 1, 1 } }).Detect_Neighbour(0, 0));
        }

        [Fact]
        public void Detect_Neighbour_CellsOnEdgesSkipMissingSide()
        {
            Solver solver = new Solver(new int[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });

            // 0 means no matching side.
            Assert.Equal(0, solver.Detect_Neighbour(0, 0));
            Assert.Equal(0, solver.Detect_Neighbour(2, 2));
        }
    }
}
