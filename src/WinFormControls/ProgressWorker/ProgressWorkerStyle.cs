/*
 * Defines the two styles, Blocks and Continuous, that a progress worker can use.
 */
namespace MINONO.Shared.WinFormControls.ProgressWorker
{
    public enum ProgressWorkerStyle
    {
        Blocks,
        Continuous
    }
}
