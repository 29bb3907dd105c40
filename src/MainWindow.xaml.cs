/*
 * Shows a 3×3 grid of buttons and plays one match at a time on a background task, while Game
 * reports each board change. Those reports are posted to the UI thread, where Redraw shows marks
 * and table scores. A click passes the cell index to the human Player whose turn it is. Abort
 * stops the running match before a new one starts or when the window closes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TicTacToe.Models;

namespace TicTacToe
{
    public partial class MainWindow : Window
    {
        private readonly PriorityTable table = new PriorityTable("priorities.dat");
        private readonly Player playerX = new Player(1), playerO = new Player(2);
        private readonly Bot botX, botO;
        private readonly Game game;
        private readonly Button[] cells = new Button[9];
        private Task match = Task.CompletedTask;

        public MainWindow()
        {
            InitializeComponent();
            botX = new Bot(table, 1);
            botO = new Bot(table, 2);
            for (int i = 0; i < 9; i++)
            {
                // Each click handler needs its own copy of the cell index, because the loop
                // variable i is shared by every iteration.
                var cell = i;
                cells[i] = new Button { FontSize = 20 };
                cells[i].Click += (s, e) =>
                {
                    // Clicks are ignored when the side to move is not a Player, for example a Bot.
                    if (game.NextPlayer is Player player)
                        player.UserInput = cell;
                };
                Board.Children.Add(cells[i]);
            }
            // The callback comes from the match task but touches buttons, so it is posted to the
            // UI thread.
            game = new Game(table, playerX, botO, c => Dispatcher.InvokeAsync(() => Redraw(c)));
            Closed += (s, e) => game.Abort = true;
            StartMatch();
        }

        private void StartMatch()
        {
            game.PlayerX = ComputerX.IsChecked == true ? botX : playerX;
            game.PlayerO = ComputerO.IsChecked == true ? botO : playerO;
            game.Reset();
            Result.Text = "";
            match = Task.Run(Play);
        }

        private void Play()
        {
            try
            {
                byte winner = 0;
                while (game.StepPossible && winner == 0)
                    winner = game.PlayStep();
                var text = winner == 1 ? "Победили крестики" : winner == 2 ? "Победили нолики" : "Ничья";
                Dispatcher.InvokeAsync(() => Result.Text = text);
            }
            catch (Exception) when (game.Abort)
            {
            }
        }

        private async void NewGame_Click(object sender, RoutedEventArgs e)
        {
            NewGame.IsEnabled = false;
            game.Abort = true;
            // Waiting for the aborted task before Reset means two tasks never play the same Game.
            await match;
            StartMatch();
            NewGame.IsEnabled = true;
        }

        /// <summary>
        /// An occupied cell shows its mark; a free one shows the score of the position that the
        /// side to move would make there.
        /// </summary>
        private void Redraw(Combination c)
        {
            // An even count of marks means X (1) moves next: X at 0 and O at 4 gives 2, so side 1.
            var side = (byte)(Enumerable.Range(0, 9).Count(i => c[i] != 0) % 2 == 0 ? 1 : 2);
            for (int i = 0; i < 9; i++)
            {
                if (c[i] != 0)
                {
                    cells[i].Content = c[i] == 1 ? "X" : "O";
                    continue;
                }
                // This read runs on the UI thread while the match task may be running, so it is
                // done under a lock on the table.
                lock (table)
                    cells[i].Content = botX.ConvertPriority(table[c.Step(i, side).Index]);
            }
        }
    }
}
