// Stand-in for DevExpress (not available): only the event argument type that the MDI children's Closing handlers name.
using System.ComponentModel;

namespace DevExpress.Xpf.Docking.Base
{
    public class ItemCancelEventArgs : CancelEventArgs
    {
    }
}
