/*
 * Checks which move Bot.Step chooses on boards written row by row. It takes a win first, even over
 * blocking a threat, and blocks an opponent's line with its own mark. Otherwise X picks the
 * highest table score and O the lowest. Also checks how ConvertPriority formats scores.
 */
using System.Globalization;
using TicTacToe.Models;
using Xunit;
using static TicTacToe.Tests.Fixtures;

namespace TicTacToe.Tests
{
    public class BotTests
    {
        [Fact]
        public void StepTakesWinningMove()
        {
            var abort = false;
            var next = new Bot(NewTable(), 1).Step(Board("XX.OO...."), ref abort);
            Assert.Equal("X,X,X|O,O, | , , ", next.ToString());
        }

        [Fact]
        public void StepTakesWinBeforeLowerBlock()
        {
            var abort = false;
            // X to move can win at cell 5 or block O at cell 2; the win is chosen.
            var next = new Bot(NewTable(), 1).Step(Board("OO.XX...."), ref abort);
            Assert.Equal("O,O, |X,X,X| , , ", next.ToString());
        }

        [Theory]
        [InlineData(1, "OO..X...X", "O,O,X| ,X, | , ,X")]
        [InlineData(2, "XX..O....", "X,X,O| ,O, | , , ")]
        public void StepBlocksWithOwnMark(byte side, string board, string expected)
        {
            var abort = false;
            Assert.Equal(expected, new Bot(NewTable(), side).Step(Board(board), ref abort).ToString());
        }

        [Fact]
        public void StepTakesBestScoreForItsSide()
        {
            var table = NewTable();
            var abort = false;
            var empty = Board(".........");
            table[empty.Step(4, 1).Index] = 0.5;
            table[empty.Step(2, 1).Index] = -0.5;
            // Other positions in a new table score 0, so X takes the 0.5 at the centre, and O, on
            // the next board, takes the −0.5 at cell 8.
            Assert.Equal(empty.Step(4, 1).Index, new Bot(table, 1).Step(empty, ref abort).Index);

            var x = Board("X........");
            table[x.Step(4, 2).Index] = 0.5;
            table[x.Step(8, 2).Index] = -0.5;
            Assert.Equal(x.Step(8, 2).Index, new Bot(table, 2).Step(x, ref abort).Index);
        }

        [Fact]
        public void ConvertPriorityShowsInfinitiesAndTwoDecimals()
        {
            // Invariant culture makes the decimal separator a dot.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var bot = new Bot(null, 1);
            Assert.Equal("∞", bot.ConvertPriority(double.MaxValue));
            Assert.Equal("-∞", bot.ConvertPriority(double.MinValue));
            Assert.Equal("0.10", bot.ConvertPriority(0.1));
            // −0.049 rounded to two decimals gives −0.05.
            Assert.Equal("-0.05", bot.ConvertPriority(-0.049));
        }
    }
}
