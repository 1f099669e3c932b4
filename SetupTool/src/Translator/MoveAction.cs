namespace Translator
{
    /// <summary>
    /// One command for the controller, of the kind its constructor takes.
    /// </summary>
    public class MoveAction
    {
        public CmmProcType ProcType { get; }

        public MoveAction(CmmProcType procType)
        {
            ProcType = procType;
        }
    }
}
