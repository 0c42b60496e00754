/*
 * Contract for a component that can be loaded and unloaded, reporting its state.
 */
namespace AI.ScanAgent.Common.UpdateHost.Client
{
    public interface IUnloadable
    {
        bool IsLoaded { get; }
        void Load();
        void Unload();
    }
}
