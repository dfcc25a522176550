// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (Windows API Code Pack), which no package
// registry here serves: the Windows taskbar is not here, so IsPlatformSupported is false and
// the calls do nothing.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { NoProgress, Indeterminate, Normal, Error, Paused }

    public class TaskbarManager
    {
        public static bool IsPlatformSupported { get { return false; } }

        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public void SetProgressState(TaskbarProgressBarState state) { }

        public void SetProgressValue(int currentValue, int maximumValue) { }
    }
}
