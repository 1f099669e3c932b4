namespace Translator
{
    /// <summary>
    /// The kind of command a MoveAction carries out.
    /// </summary>
    public enum CmmProcType
    {
        /// <summary>
        /// Sets one controller parameter (SetupTool.Model.SetPropAction).
        /// </summary>
        SetPro
    }
}
