/*
 * Simulates an octopus whose four tentacles extend and retract one segment at a time. The
 * constructor sets each tentacle's possible maximum lengths and sizes its element grid to match.
 * Each Move call picks one tentacle with weighted randomness, never the one moved last. It steps
 * that tentacle's CurrentLength toward its limit or toward zero, reversing at either end.
 */
using System;

namespace SecretsOfTheOcean
{
    public class Octopus
    {
        public Tentacle[] Tentacles;
        Random rnd = new Random();
        /// <summary>
        /// -1 matches no tentacle index, so the first Move call accepts any draw.
        /// </summary>
        int LastTentacle = -1;

        public Octopus()
        {
            Tentacles = new Tentacle[4];

            //Top Left:
            Tentacles[0] = new Tentacle();
            Tentacles[0].Length = new int[2] {3, 4};
            Tentacles[0].CurrentLength = 0;
            Tentacles[0].CurrentMove = Tentacle.Move.Away;
            Tentacles[0].MoveTarget = 0;
            // Grid rows follow the entries of Length and columns the longest entry, here two
            // choices of up to four.
            Tentacles[0].TentacleElements = new System.Windows.UIElement[2, 4];

            //Top Right:
            Tentacles[1] = new Tentacle();
            Tentacles[1].Length = new int[1] {5};
            Tentacles[1].CurrentLength = 0;
            Tentacles[1].CurrentMove = Tentacle.Move.Away;
            Tentacles[1].MoveTarget = 0;
            Tentacles[1].TentacleElements = new System.Windows.UIElement[1, 5];

            //Bottom Left:
            Tentacles[2] = new Tentacle();
            Tentacles[2].Length = new int[1] {4};
            Tentacles[2].CurrentLength = 0;
            Tentacles[2].CurrentMove = Tentacle.Move.Away;
            Tentacles[2].MoveTarget = 0;
            Tentacles[2].TentacleElements = new System.Windows.UIElement[1, 4];

            //Botom Right:
            Tentacles[3] = new Tentacle();
            Tentacles[3].Length = new int[1] { 3 };
            Tentacles[3].CurrentLength = 0;
            Tentacles[3].CurrentMove = Tentacle.Move.Away;
            Tentacles[3].MoveTarget = 0;
            Tentacles[3].TentacleElements = new System.Windows.UIElement[1, 3];

        }

        public void Move()
        {

            int TentacleToMove;

            // Redraws until the tentacle differs from the previous one, so no tentacle moves twice
            // in a row.
            do
            {
                // Draws 0 to 18 and maps it to weights: 5 of 19 for tentacle 1, 7 for 0, 4 for 2
                // and 3 for 3.
                TentacleToMove = rnd.Next(19);

                if (TentacleToMove < 5)
                {
                    TentacleToMove = 1;
                }
                else if (TentacleToMove < 12)
                {
                    TentacleToMove = 0;
                }
                else if (TentacleToMove < 16)
                {
                    TentacleToMove = 2;
                }
                else
                {
                    TentacleToMove = 3;
                }
            } while (LastTentacle == TentacleToMove);

            LastTentacle = TentacleToMove;
            

            switch (Tentacles[TentacleToMove].CurrentMove)
            {
                case Tentacle.Move.Away:
                    // At the limit the tentacle turns and steps back at once, so for tentacle 3
                    // (length 3) CurrentLength runs 0,1,2,3,2,1,0,1 across its moves.
                    if (Tentacles[TentacleToMove].CurrentLength == Tentacles[TentacleToMove].Length[Tentacles[TentacleToMove].MoveTarget])
                    {
                        //Finished by going away
                        Tentacles[TentacleToMove].CurrentMove = Tentacle.Move.Back;
                        Tentacles[TentacleToMove].CurrentLength -= 1;
                    }
                    else
                    {
                        //Keep going away!
                        Tentacles[TentacleToMove].CurrentLength += 1;
                    }
                    break;
                case Tentacle.Move.Back:
                    if (Tentacles[TentacleToMove].CurrentLength == 0)
                    {
                        //Finished by going back
                        Tentacles[TentacleToMove].CurrentMove = Tentacle.Move.Away;
                        Tentacles[TentacleToMove].CurrentLength += 1;

                        // Only the top-left tentacle has two lengths; a new index of 0 or 1 makes
                        // 3 or 4 its next limit.
                        if (TentacleToMove == 0)
                        {
                            Tentacles[TentacleToMove].MoveTarget = rnd.Next(2);
                        }
                    }
                    else
                    {
                        //Keep going back
                        Tentacles[TentacleToMove].CurrentLength -= 1;
                    }
                    break;
            }

        }
    }
}
