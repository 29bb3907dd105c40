/*
 * Players return the board after their move; abort can cancel waiting.
 */
namespace TicTacToe.Models
{
    public interface IPlayer
    {
        Combination Step(Combination current, ref bool abort);
    }
}
