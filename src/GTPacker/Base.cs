namespace GTPacker
{
    /// <summary>
    /// The number base in which a memory switch value is written.
    /// </summary>
    public enum Base
    {
        Hexadecimal,
        Decimal,
    }
}
