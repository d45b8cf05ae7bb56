namespace Talrelor.ACQUITY.Remote
{
    /// <summary>
    /// The leak detectors of a module.
    /// </summary>
    public interface ILeakDetector
    {
        LeakDetectorState State(int index);

        LeakDetectorConfig Config(int index);

        void EnableConfig(bool enable, int index);
    }
}
