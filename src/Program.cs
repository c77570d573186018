/*
 * Runs an interactive console loop over a fixed 4×4 grid of numbers held by a Solver. Each input
 * line is either a "D x y" query or an "x y size" rotation. A query reports which neighbour of a
 * cell holds an equal value. A rotation turns a square block of the grid clockwise in place. After
 * each rotation the whole grid is printed again, so all steps work on the same Grid state.
 */
using System;
using System.Text;

namespace procon_square_POC
{
    class Program
    {
        /// <summary>
        /// Builds a tab-aligned table. Column numbers form the header and row numbers sit before a
        /// bar. Both use the first dimension, matching the square grid that Main sets up.
        /// </summary>
        private static string GetTable(Solver source)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string headerRow = "\t|";
            for(int i = 0; i < source.Grid.GetLength(0); i++){
                headerRow += $"{i}\t";
            }
            stringBuilder.AppendLine(headerRow);
            // The rule is six dashes per header character; a 4×4 grid has a 10-character header,
            // giving 60 dashes.
            stringBuilder.AppendLine(new string('-', headerRow.Length * 6));

            int size = source.Grid.GetLength(0);

            for(int i = 0; i < size; i++){

                stringBuilder.Append($"{i}\t|");

                for(int j = 0; j < size; j++)
                {
                    stringBuilder.Append(source.Grid[i,j] + "\t");
                }

                // Each data row is followed by two lines that hold only the bar, so rows are
                // spaced apart while the left border stays unbroken.
                stringBuilder.AppendLine();
                stringBuilder.Append("\t|");
                stringBuilder.AppendLine();
                stringBuilder.Append("\t|");
                stringBuilder.AppendLine();
            }
            return stringBuilder.ToString();
        }

        static void Main(string[] args)
        {
            Solver solver = new Solver(4);

            // This literal replaces the all-zero 4×4 grid made by the constructor. The first index
            // is the row and the second is the column.
            solver.Grid = new int[,]
            {
                {6,3,4,0}, 
                {1,5,3,5}, 
                {2,7,0,6}, 
                {1,2,7,4}
            };
            
            Console.WriteLine(GetTable(solver));

            int x,y;
            int size=0;
            
            while(true){

                Console.Write("Enter x y size to rotate (e.g., 0 0 4) OR (D x y) to detect neighbour: ");
                string? input = Console.ReadLine();

                // A blank line, or null at the end of input, ends the program.
                if(string.IsNullOrWhiteSpace(input)) return;

                // Splitting on single spaces means doubled spaces produce empty pieces, which then
                // fail the count or parse checks.
                string[] inputs = input.Split(' ');

                if(inputs.Length != 3)
                {
                    Console.WriteLine("Invalid input. Please enter three values separated by spaces.");
                    continue;
                }

                // After the D token only the two numbers are parsed, then checked against the grid
                // before Detect_Neighbour.
                if(input.StartsWith('D') || input.StartsWith('d'))
                {
                    if(!int.TryParse(inputs[1],out x) || !int.TryParse(inputs[2],out y))
                    {
                        Console.WriteLine("Invalid format");
                        continue;
                    }

                    if(x < 0 || y < 0 || x >= solver.Grid.GetLength(0) || y >= solver.Grid.GetLength(1))
                    {
                        Console.WriteLine("Invalid input. The cell must lie inside the grid.");
                        continue;
                    }

                    // Detect_Neighbour checks above, left, below, then right, and returns the code
                    // of the first equal cell. For cell (1,2), value 3, it compares with 4 above
                    // and then 5 left. Neither matches, and so on.
                    int direction = solver.Detect_Neighbour(x,y);

                    // Codes 1 to 4 are left, top, right and down; 0 means no neighbour matched.
                    switch (direction)
                    {
                        case 0:
                            Console.WriteLine("No matching neighbour found.");
                            break;
                        case 1:
                            Console.WriteLine("Matching neighbour found on the Left.");
                            break;
                        case 2:
                            Console.WriteLine("Matching neighbour found on the Top.");
                            break;
                        case 3:
                            Console.WriteLine("Matching neighbour found on the Right.");
                            break;
                        case 4:
                            Console.WriteLine("Matching neighbour found on the Down.");
                            break;
                    }
                    continue;
                }


                // Here x is the row index and y the column index of the block's top-left corner.
                if(!int.TryParse(inputs[0],out x) || !int.TryParse(inputs[1], out y) || !int.TryParse(inputs[2],out size ))
                {
                    Console.WriteLine("Invalid input. Please enter three integers separated by spaces.");
                    continue;
                }


                // The block is checked before Rotate, which would throw part-way through a block
                // that extends past the grid.
                if(x < 0 || y < 0 || size > solver.Grid.GetLength(0) - x || size > solver.Grid.GetLength(1) - y)
                {
                    Console.WriteLine("Invalid input. The block must lie inside the grid.");
                    continue;
                }

                // Rotating "0 0 2" turns {6,3},{1,5} into {1,6},{5,3}. A zero or negative size
                // gives no loop passes, so the grid stays unchanged.
                solver.Rotate(x,y,size);

                Console.WriteLine(GetTable(solver));
            
            }
        }
    }
}
