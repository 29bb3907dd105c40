/*
 * Checks the board model. Each of the eight lines makes its owner the Winner, and Index reads the
 * cells as base-3 digits with cell 0 as the most significant. The index constructor inverts Index
 * for every table slot, and Step returns a new board without changing the original.
 */
using TicTacToe.Models;
using Xunit;
using static TicTacToe.Tests.Fixtures;

namespace TicTacToe.Tests
{
    public class CombinationTests
    {
        [Theory]
        [InlineData(0, 1, 2)]
        [InlineData(3, 4, 5)]
        [InlineData(6, 7, 8)]
        [InlineData(0, 3, 6)]
        [InlineData(1, 4, 7)]
        [InlineData(2, 5, 8)]
        [InlineData(0, 4, 8)]
        [InlineData(2, 4, 6)]
        public void EachLineWins(int a, int b, int c)
        {
            var board = new Combination(0);
            board[a] = board[b] = board[c] = 2;
            Assert.Equal(2, board.Winner);
        }

        [Fact]
        public void NoLineGivesNoWinner()
        {
            Assert.Equal(0, Board("XOXXOOOXX").Winner);
            Assert.Equal(0, Board("XX.OO....").Winner);
        }

        [Fact]
        public void IndexAndConstructorAgree()
        {
            // X (1) at cell 0 is 1·3⁸ = 6561; O (2) at cell 8 is 2·3⁰ = 2.
            Assert.Equal(6561, Board("X........").Index);
            Assert.Equal(2, Board("........O").Index);
            for (int i = 0; i < PriorityTable.len; i++)
                Assert.Equal(i, new Combination(i).Index);
        }

        [Fact]
        public void StepOnOccupiedCellGivesNull()
        {
            var board = Board("X...O....");
            // Step on an occupied cell gives null, and the board stays the same after both calls.
            Assert.Null(board.Step(4, 1));
            Assert.Equal("X, , | ,O, | , , ", board.ToString());
            Assert.Equal("X, , | ,O, | , ,X", board.Step(8, 1).ToString());
            Assert.Equal("X, , | ,O, | , , ", board.ToString());
        }
    }
}
