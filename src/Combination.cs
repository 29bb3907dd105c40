/*
 * Represents a tic-tac-toe board as nine cells, read row by row from the top left, holding 0 for
 * empty, 1 for X and 2 for O. A board converts both ways to a base-3 number, so each position has
 * one index into a 19683-entry table. Moves go through Step, which copies the cells and leaves the
 * original board as it was, and Winner reads the completed lines.
 */
using System.Linq;

namespace TicTacToe.Models
{
    public class Combination
    {
        /// <summary>
        /// Nine cell values; each board made by Step gets its own fresh copy.
        /// </summary>
        byte[] field;

        public Combination(int index) : this(ConvertToTable(index))
        { }
        const char Space = ' ';
        const char X = 'X';
        const char O = 'O';

        /// <summary>
        /// Indexed by cell value, so 0, 1 and 2 print as space, X and O.
        /// </summary>
        char[] symbols = new char[] { Space, X, O };

        Combination(byte[] data)
        {
            field = data;
        }

        public bool IsStepPossible()
        {
            return field.Any(f => f == 0);
        }

        public byte Winner
        {
            get
            {
                // The eight lines are checked in a fixed order and the first full line decides; a
                // line of empty cells never counts because its first cell must be nonzero.
                if (this[0] != 0 && this[0] == this[1] && this[0] == this[2])
                    return this[0];

                if (this[3] != 0 && this[3] == this[4] && this[3] == this[5])
                    return this[3];

                if (this[6] != 0 && this[6] == this[7] && this[6] == this[8])
                    return this[6];

                if (this[0] != 0 && this[0] == this[4] && this[0] == this[8])
                    return this[0];

                if (this[6] != 0 && this[6] == this[4] && this[6] == this[2])
                    return this[6];

                if (this[0] != 0 && this[0] == this[3] && this[0] == this[6])
                    return this[0];

                if (this[1] != 0 && this[1] == this[4] && this[1] == this[7])
                    return this[1];

                if (this[2] != 0 && this[2] == this[5] && this[2] == this[8])
                    return this[2];

                return 0;
            }
        }

        public Combination Step(int i, byte side)
        {
            //Попытка совершить немыслимое
            if (this[i] != 0)
                return null;

            //Проверку конца игры не проводим, потому что нужно принять ход

            var newField = (byte[])field.Clone();
            newField[i] = side;
            return new Combination(newField);
        }

        public int Index
        {
            get
            {
                int ret = 0, len = 1;
                // Cell 8 is the lowest base-3 digit and cell 0 the highest: X alone in cell 8
                // gives 1, and X alone in cell 0 gives 6561.
                for (var i = 8; i >= 0; i--)
                {
                    ret += len * field[i];
                    len *= 3;
                }
                return ret;
            }
        }

        public override string ToString()
        {
            return $"{Symbol(0)},{Symbol(1)},{Symbol(2)}|{Symbol(3)},{Symbol(4)},{Symbol(5)}|{Symbol(6)},{Symbol(7)},{Symbol(8)}";
        }

        char Symbol(int i) => symbols[this[i]];

        public byte this[int i]
        {
            get => field[i];
            set => field[i] = value;
        }

        public static byte[] ConvertToTable(int value)
        {
            byte[] ret = new byte[9];
            // Fills digits from cell 8 backwards, the inverse of Index: 5 gives 2 in cell 8 and 1
            // in cell 7, and digits beyond the ninth are dropped.
            for (int i = 9; value > 0 && i > 0; value /= 3)
                ret[--i] = (byte)(value % 3);
            return ret;
        }
    }
}
