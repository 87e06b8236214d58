/// <summary>
/// Values of TrackBuilder.difficulty: 0 is the normal run of worlds 1 to 5, 1 the harder run of
/// worlds 6 to 10.
/// </summary>
public class DifficultyProperties
{
    public static class Level
    {
        public const int Easy = 0;
        public const int Normal = 1;
    }
}
