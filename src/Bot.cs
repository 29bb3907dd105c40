using System;
using System.Linq;
using System.Threading;

namespace TicTacToe.Models
{
    public class Bot : IPlayer
    {
        private readonly PriorityTable table;
        private readonly byte side, otherSide;
        private readonly int mult = 1;

        public Bot(PriorityTable table, byte side)
        {
            this.table = table;
            this.side = side;
            otherSide = (byte)(side == 1 ? 2 : 1);
            //Пусть компьютер всегда ходит за Х, тогда мы должны рассчитывать приоритет ходов как для Х.
            //Если нет - нужно инвертировать приоритет, считая, что выигрышные ходы - это минимальные, а ничья/проиграш - это большие.
            if (side == 2)
                mult = -1;
        }

        /// <summary>
        /// Infinite scores mark finished positions, so they are shown as symbols instead of huge
        /// numbers.
        /// </summary>
        public string ConvertPriority(double priority)
        {
            if (priority == double.MaxValue)
                return "∞";
            if (priority == double.MinValue)
                return "-∞";
            return priority.ToString("0.00");
        }

        public Combination Step(Combination current, ref bool abort)
        {
            // The seed only has 1000 possible values, taken from the current millisecond.
            var rnd = new Random(DateTime.Now.Millisecond);
            Thread.Sleep(1000);

            // All cells are checked for a winning move first, and only then for a needed block, so
            // a move that wins at once takes priority over any block.
            for (int i = 0; i < 9; i++)
            {
                var nc = current.Step(i, side); //Проверяем возможность выигрыша через 1 ход
                if (nc != null)
                {
                    var factor = table[nc.Index];
                    // Only finished positions hold ±MaxValue, so this test detects a move that
                    // wins at once.
                    if (factor == double.MaxValue || factor == double.MinValue)
                        return current.Step(i, side);
                }
            }
            for (int i = 0; i < 9; i++)
            {
                var nc = current.Step(i, otherSide); //Проверяем необходимость блокировки
                if (nc != null)
                {
                    var factor = table[nc.Index];
                    if (factor == double.MaxValue || factor == double.MinValue)
                        return current.Step(i, side);
                }
            }

            // The random shuffle comes first, and OrderByDescending is stable, so equally scored
            // moves are picked at random. This throws if no cell is free.
            return Enumerable.Range(0, 9).Select(i => current.Step(i, side)).Where(c => c != null).OrderBy(c => rnd.Next()).OrderByDescending(c => mult*table[c.Index]).First();
        }
    }
}
