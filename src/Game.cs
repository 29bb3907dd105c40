/*
 * Runs one game between two players on a shared board, with X moving whenever the turn count is
 * even. Each PlayStep asks the current player for a move, records the new board, redraws it and
 * checks for a winner; a win shifts the priority of every recorded board toward the winner. Reset
 * must run before each new game, and the constructor calls it once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TicTacToe.Models
{
    public class Game
    {
        private const double A = 0.05;

        public IPlayer PlayerX { get; set; }
        public IPlayer PlayerO { get; set; }

        private PriorityTable priorityTable;
        private Action<Combination> redraw;

        /// <summary>
        /// Passed by reference to players so they can stop waiting; once it is set, PlayStep throws
        /// until Reset clears it.
        /// </summary>
        public bool Abort;

        int currentStep;
        Combination currentTable;
        private readonly Combination startTable = new Combination(0);
        List<Combination> steps = new List<Combination>();
        byte winner;

        public Game(PriorityTable priorityTable, IPlayer playerX, IPlayer playerO, Action<Combination> redraw)
        {
            this.priorityTable = priorityTable;
            this.redraw = redraw;
            PlayerX = playerX;
            PlayerO = playerO;
            Reset();
        }

        public IPlayer NextPlayer => currentStep % 2 == 0 ? PlayerX : PlayerO;

        public bool StepPossible => currentTable.IsStepPossible();

        public byte PlayStep()
        {
            if (Abort)
                throw new Exception("Aborted");

            currentTable = NextPlayer.Step(currentTable, ref Abort);
            steps.Add(currentTable);
            currentStep++;

            redraw?.Invoke(currentTable);

            winner = currentTable.Winner;

            // After a win by X each board of this game gains 0.05, and after a win by O each loses
            // 0.05; a draw changes nothing.
            if (winner != 0)
            {
                var indexes = steps.Select(s => s.Index).ToList();
                lock (priorityTable)
                {
                    if (winner == 1)
                    {
                        indexes.ForEach(i => priorityTable[i] += A);
                    }
                    else
                        indexes.ForEach(i => priorityTable[i] -= A);
                }
            }

            return winner;
        }

        public void Reset()
        {
            currentStep = 0;
            steps.Clear();
            currentTable = startTable;
            Abort = false;
            redraw?.Invoke(currentTable);
        }
    }
}
