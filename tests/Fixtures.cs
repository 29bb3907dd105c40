using System.IO;
using TicTacToe.Models;

namespace TicTacToe.Tests
{
    internal static class Fixtures
    {
        /// <summary>
        /// A path that no file holds yet, in a folder of its own.
        /// </summary>
        public static string NewPath()
        {
            return Path.Combine(Directory.CreateTempSubdirectory().FullName, "priorities.dat");
        }

        public static PriorityTable NewTable()
        {
            return new PriorityTable(NewPath());
        }

        /// <summary>
        /// Cells 0 to 8 row by row: '.' empty, 'X' or 'O'.
        /// </summary>
        public static Combination Board(string cells)
        {
            var c = new Combination(0);
            for (int i = 0; i < 9; i++)
                c[i] = (byte)".XO".IndexOf(cells[i]);
            return c;
        }
    }
}
