/*
 * Runs a bot-against-bot match on a new table and checks that the positions drawn after the first
 * were scored toward the result. Also checks that Abort makes PlayStep throw until Reset clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TicTacToe.Models;
using Xunit;
using static TicTacToe.Tests.Fixtures;

namespace TicTacToe.Tests
{
    public class GameTests
    {
        [Fact]
        public void MatchMovesPlayedScoresTowardWinner()
        {
            var table = NewTable();
            var drawn = new List<Combination>();
            var game = new Game(table, new Bot(table, 1), new Bot(table, 2), drawn.Add);
            byte winner = 0;
            while (winner == 0 && game.StepPossible)
                winner = game.PlayStep();

            var played = drawn.Skip(1).ToList();
            var last = played.Last();
            Assert.Equal(last.Winner, winner);
            if (winner == 0)
                Assert.False(last.IsStepPossible());
            // A new table holds 0 for unfinished positions, so one match moves each by +0.05 for
            // an X win, −0.05 for an O win, and not at all for a draw.
            var shift = winner == 1 ? 0.05 : winner == 2 ? -0.05 : 0.0;
            foreach (var c in played.Take(played.Count - 1))
                Assert.Equal(shift, table[c.Index], 10);
            if (winner != 0)
                Assert.Equal(winner == 1 ? double.MaxValue : double.MinValue, table[last.Index]);
        }

        [Fact]
        public void AbortStopsPlayStepUntilReset()
        {
            var table = NewTable();
            var game = new Game(table, new Bot(table, 1), new Bot(table, 2), null);
            game.Abort = true;
            // Abort makes PlayStep throw a plain Exception with the message "Aborted".
            Assert.Equal("Aborted", Assert.Throws<Exception>(() => game.PlayStep()).Message);
            game.Reset();
            Assert.Equal(0, game.PlayStep());
        }
    }
}
