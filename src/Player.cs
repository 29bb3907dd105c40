/*
 * Lets a human move by polling UserInput, which is set from elsewhere, every 50 ms until it holds
 * a cell.
 */
using System;
using System.Threading;
using System.Windows;

namespace TicTacToe.Models
{
    public class Player : IPlayer
    {
        public int UserInput { get; set; } = -1;
        private readonly byte side;

        public Player(byte side)
        {
            this.side = side;
        }

        public Combination Step(Combination current, ref bool abort)
        {
            UserInput = -1;
            while (true)
            {
                while (UserInput == -1)
                {
                    if (abort)
                        throw new Exception("Aborted");
                    Thread.Sleep(50);
                }
                var nc = current.Step(UserInput, side);
                if (nc != null)
                    return nc;
                // An occupied cell makes Step return null, so the input is cleared and the user is
                // asked again.
                UserInput = -1;
                MessageBox.Show("Данный ход невозможен", "Ошибка");
            }
        }
    }
}
