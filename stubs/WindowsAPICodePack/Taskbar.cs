// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell / .Taskbar), which
// is not to be had here: the Windows taskbar does not exist, so the progress shown on the
// program's taskbar button is only kept in memory.
namespace Microsoft.WindowsAPICodePack.Shell
{
}

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Normal,
        Error
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager instance = new TaskbarManager();
        private int progressValue;
        private int progressMaximum;
        private TaskbarProgressBarState progressState = TaskbarProgressBarState.NoProgress;

        public static TaskbarManager Instance
        {
            get { return instance; }
        }

        public static bool IsPlatformSupported
        {
            get { return true; }
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            progressValue = currentValue;
            progressMaximum = maximumValue;
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            progressState = state;
        }
    }
}
