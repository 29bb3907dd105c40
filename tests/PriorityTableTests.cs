/*
 * Checks the file behind PriorityTable. A new file holds len doubles of 8 bytes each, at offset
 * index·8, and finished positions start at MaxValue for X wins and MinValue for O wins. A score
 * that is set is in the file at once, and an existing file is loaded as it is.
 */
using System;
using System.IO;
using TicTacToe.Models;
using Xunit;
using static TicTacToe.Tests.Fixtures;

namespace TicTacToe.Tests
{
    public class PriorityTableTests
    {
        [Fact]
        public void NewFileScoresFinishedPositions()
        {
            var table = NewTable();
            Assert.Equal(0.0, table[Board("X...O....").Index]);
            Assert.Equal(double.MaxValue, table[Board("XXXOO....").Index]);
            Assert.Equal(double.MinValue, table[Board("XX.OOOX..").Index]);
        }

        [Fact]
        public void ScoreSetReachesFile()
        {
            var path = NewPath();
            var table = new PriorityTable(path);
            table[6561] = 0.25;

            // ReadWrite sharing lets this read open the file while another handle may still have
            // it open for writing.
            using var file = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var bytes = new byte[PriorityTable.len * 8];
            Assert.Equal(bytes.Length, file.Length);
            file.ReadExactly(bytes);
            Assert.Equal(0.25, BitConverter.ToDouble(bytes, 6561 * 8));
        }

        [Fact]
        public void ExistingFileIsReadBack()
        {
            var path = NewPath();
            var bytes = new byte[PriorityTable.len * 8];
            BitConverter.GetBytes(0.25).CopyTo(bytes, 6561 * 8);
            BitConverter.GetBytes(-0.1).CopyTo(bytes, (PriorityTable.len - 1) * 8);
            File.WriteAllBytes(path, bytes);

            var table = new PriorityTable(path);
            Assert.Equal(0.25, table[6561]);
            Assert.Equal(-0.1, table[PriorityTable.len - 1]);
            // A finished position reads 0 here, so loading an existing file does not re-score it.
            Assert.Equal(0.0, table[Board("XXXOO....").Index]);
        }
    }
}
