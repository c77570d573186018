using System.Text;

namespace procon_square_POC
{
    public class Solver
    {
        public int[,] Grid { get; set; }

        /// <summary>
        /// Constructor to initialize the Grid with the given configuration.
        /// </summary>
        /// <param name="grid">Grid to use.</param>
        public Solver(int[,] grid)
        {
            Grid = grid;
        }

        /// <summary>
        /// Creates a w×w grid of zeros.
        /// </summary>
        public Solver(int w)
        {
            Grid = new int[w,w];
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            var size = Grid.GetLength(0);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    stringBuilder.Append(Grid[i, j] + "\t");
                }
                stringBuilder.AppendLine();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Rotates a square subgrid clockwise starting from the given (x, y) coordinate.
        /// </summary>
        /// <param name="x">Starting X coordinate of the subgrid.</param>
        /// <param name="y">Starting Y coordinate of the subgrid.</param>
        /// <param name="size">Size (N) of the square subgrid to rotate.</param>
        public void Rotate(int x, int y, int size)
        {
            for (int i = 0; i < size / 2; i++)
            {
                for (int j = i; j < size - i - 1; j++)
                {
                    int temp = Grid[x + i, y + j];
                    // Each cell takes the value from the position one quarter turn
                    // counter-clockwise, which gives a clockwise turn; with size 2 at 0,0, [0,0]
                    // takes [1,0].
                    Grid[x + i, y + j] = Grid[x + size - j - 1, y + i];
                    Grid[x + size - j - 1, y + i] = Grid[x + size - i - 1, y + size - j - 1];
                    Grid[x + size - i - 1, y + size - j - 1] = Grid[x + j, y + size - i - 1];
                    Grid[x + j, y + size - i - 1] = temp;
                }
            }
        }
        

        /// <summary>
        /// The first match in order top, left, down, right wins. Edge cells skip the missing side,
        /// but x or y outside the grid throws.
        /// </summary>
        public int Detect_Neighbour(int x, int y)
        {
            if (x > 0 && Grid[x, y] == Grid[x - 1, y]) return 2;
            if (y > 0 && Grid[x, y] == Grid[x, y - 1]) return 1;
            if (x < Grid.GetLength(0) - 1 && Grid[x, y] == Grid[x + 1, y]) return 4;
            if (y < Grid.GetLength(1) - 1 && Grid[x, y] == Grid[x, y + 1]) return 3;
            return 0;
        }
    }
}
