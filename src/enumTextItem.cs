namespace PWDC
{
    /// <summary>
    /// The add-in's text items for GetText. A member's text is looked up as "TextItem_&lt;name&gt;",
    /// its [Description] being the default. The code names none yet.
    /// </summary>
    public enum enumTextItem
    {
    }
}
