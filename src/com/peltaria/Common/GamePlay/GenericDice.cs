/*
 * Base for dice that choose a roll from the game state. Subclasses implement Roll and use these
 * helpers: fixed roll tables, lookups of the current player and the leading opponent, and checks
 * of token progress against a move threshold.
 */
using System.Linq;

namespace Com.Peltaria.Common.GamePlay
{
    public abstract class GenericDice : IDice
    {
        public abstract int Roll(DiceData diceData);

        /// <summary>
        /// Each call builds a new array, so a caller may change or shuffle it without affecting
        /// later calls.
        /// </summary>
        protected int[] CreateGoodArray()
        {
            return new int[]
           {
                3,2,5,3,1,4,5,6,3,2,4,5,1,2,4,5,6,3,1,4,5,6,2,4,5,6

           };
        }

        protected int[] CreateVeryGoodArray()
        {
            return new int[]
           {
               3,6,5,1,6,5,3,6,4,5,6,2,4,6,3,1,6,5,6,2,6,5

           };
        }

        protected int[] CreateBadArray()
        {
            
            return new int[]
            {
                2,4,3,5,1,6,4,2,3,5,3,6,2,3,4,5,2,1,3,5,4
            };
                        
        }

        protected IPlayer GetCurrentPlayer(IPlayer[] players, int currentPlayerIndex)
        {
            // First throws if no active player has that index.
            return players.First(p => p.IsActive && p.PlayerIndex == currentPlayerIndex);
        }

        protected IPlayer GetOtherPlayer(IPlayer[] players,int currentPlayerIndex)
        {
            // The opponent with the highest GamePositionValue is chosen; OrderByDescending is
            // stable, so a tie goes to the earlier player in the array. Indexing [0] throws when
            // there is no active opponent.
            IPlayer[] opponents = (players.Where(p => p.IsActive && !(p.PlayerIndex == currentPlayerIndex))).ToArray();
            IPlayer[] opponentsByPosition = (opponents.OrderByDescending(p => p.GamePositionValue)).ToArray();
            return opponentsByPosition[0];
        }

        protected IPlayer[] FilterInActivePlayers(IPlayer[] players)
        {
            return players.Where(p => p.IsActive)
                        .ToArray();
        }

        /// <summary>
        /// True only if every token of every active player has at least goodMoveLimit moves, and
        /// true when no player is active. With a limit of 50, one token at 49 makes it false. The
        /// break leaves only the token loop, so later players are still scanned though the result
        /// stays false.
        /// </summary>
        protected bool AreAllPlayerNearWinningPosition(IPlayer[] players,int goodMoveLimit)
        {            
            bool allPlayersAreNearWinningPosition = true;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].IsActive)
                {
                    IToken[] tokens = players[i].Tokens;
                    for (int j = 0; j < players[i].Tokens.Length; j++)
                    {                        
                        if (tokens[j].Moves < goodMoveLimit)
                        {
                            allPlayersAreNearWinningPosition = false;
                            break;
                        }
                    }                    
                }
            }
            return allPlayersAreNearWinningPosition;
        }

        /// <summary>
        /// An inactive player returns true, as does a player with no tokens.
        /// </summary>
        protected bool IsPlayerNearWinningPosition(IPlayer player, int goodMoveLimit)
        {
            bool allPlayerTokensAreNearGoal = true;
            if (player.IsActive)
            {
                IToken[] tokens = player.Tokens;
                for (int j = 0; j < player.Tokens.Length; j++)
                {                   
                    if (tokens[j].Moves < goodMoveLimit)
                    {
                        allPlayerTokensAreNearGoal = false;
                        break;
                    }
                }
            }

            return allPlayerTokensAreNearGoal;
        }

        /// <summary>
        /// Counts the tokens that are not out of the pocket; IsActive is not checked.
        /// </summary>
        protected int GetTokenCountWhichAreInside(IPlayer player)
        {
            int tokenCount = 0;
            IToken[] tokens = player.Tokens;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (!tokens[i].IsOutOfPocket)
                {
                    tokenCount++;
                }
            }

            return tokenCount;
        }

    }
}
