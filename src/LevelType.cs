/// <summary>
/// Race modes. CompetitionGas is the name CompetitionController gives a non-fence competition;
/// every other file handles it as CompetitionClassic, so it is the same value.
/// </summary>
public enum LevelType
{
    Classic,
    Knockout,
    Fence,
    Guide,
    CompetitionClassic,
    CompetitionFence,
    MultiplayerClassic,
    MultiplayerKnockout,
    CompetitionGas = CompetitionClassic
}
