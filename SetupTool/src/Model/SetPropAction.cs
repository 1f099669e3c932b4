/*
 * Move action of type CmmProcType.SetPro that records which EvneDor.ParaType parameter to set.
 */
using Translator;

namespace SetupTool.Model
{
    public sealed class SetPropAction : MoveAction
    {
        public EvneDor.ParaType setPara;
        public SetPropAction(EvneDor.ParaType para) : base(CmmProcType.SetPro)
        {
            setPara = para;
        }
    }
}
