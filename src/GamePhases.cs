/*
 * Lists five named game states: paused, running, boat, death and pick-up.
 */
namespace SecretsOfTheOcean
{
    public enum GamePhases
    {
        Paused,
        Run,
        Boat,
        Death,
        PickUp
    }
}
