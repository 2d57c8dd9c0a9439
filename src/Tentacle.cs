/*
 * Holds one tentacle's movement state: allowed maximum lengths, current extension and direction,
 * the chosen length index, and its UI elements.
 */
using System.Windows;

namespace SecretsOfTheOcean
{
    public class Tentacle
    {
        public enum Move
        {
            Away,
            Back
        }

        public int[] Length;
        public int CurrentLength;
        public Move CurrentMove;
        public int MoveTarget;
        
        public UIElement[,] TentacleElements;

        public Tentacle()
        {

        }
    }
}
