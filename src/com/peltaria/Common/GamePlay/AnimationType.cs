namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// The dice roll animation. The value indexes DiceAnimationHandler's triggers ("Start",
    /// "StartDouble", "StartSix") and equals the power-up index plus one (DoubleDice 0 gives
    /// Double, ForcedSix 1 gives Six).
    /// </summary>
    public enum AnimationType
    {
        Simple = 0,
        Double = 1,
        Six = 2
    }
}
