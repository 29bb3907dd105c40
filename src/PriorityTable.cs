/*
 * Keeps one score per board index, 3^9 = 19683 doubles, mirrored in a file with 8 bytes per entry
 * at offset index * 8. An existing file is loaded; otherwise scores start at 0, with X wins at
 * double.MaxValue and O wins at double.MinValue, and are written out. Each assignment writes
 * through to the file and flushes it.
 */
using System;
using System.IO;
using System.Linq;
namespace TicTacToe.Models
{
    public class PriorityTable
    {
        public double this[int i]
        {
            get => priorities[i];

            set { priorities[i] = value; data.Position = i * 8; data.Write(BitConverter.GetBytes(value), 0, 8); data.Flush(); }
        }

        public const int len = 3 * 3 * 3 * 3 * 3 * 3 * 3 * 3 * 3;
        private double[] priorities;
        private Stream data;
        public PriorityTable(string path)
        {
            if (File.Exists(path))
            {
                priorities = new double[len];
                var bytes = new byte[8];
                data = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                for (int i = 0; i < len; i++)
                {
                    data.Read(bytes, 0, 8);
                    priorities[i] = BitConverter.ToDouble(bytes, 0);
                }
            }
            else
            {
                priorities = Enumerable.Range(0, len).Select(i => winnerPriorities[new Combination(i).Winner]).ToArray();
                data = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                for (int i = 0; i < len; i++)
                    data.Write(BitConverter.GetBytes(priorities[i]), 0, 8);
                data.Flush();
            }
        }

        /// <summary>
        /// Indexed by Winner: 0 for no winner, 1 for X, 2 for O.
        /// </summary>
        static double[] winnerPriorities = new double[] { 0.0d, Double.MaxValue, Double.MinValue };
    }
}
