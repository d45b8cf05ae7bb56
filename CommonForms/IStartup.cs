using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A module's startup sequence: started, advanced at its prompts and interrupted by the
    /// console, which follows its stage and state.
    /// </summary>
    public interface IStartup
    {
        /// <summary>
        /// Starts the sequence; false when it could not start.
        /// </summary>
        bool RunStartup();

        /// <summary>
        /// Moves the sequence on from its prompt; false when it is not waiting.
        /// </summary>
        bool AdvanceStartup();

        /// <summary>
        /// Ends the sequence.
        /// </summary>
        void InterruptStartup();

        /// <summary>
        /// The stage the sequence is in; 0 when it is not running.
        /// </summary>
        int StartupStage { get; }

        /// <summary>
        /// Whether the sequence runs, prompts or rests.
        /// </summary>
        StState StartupState { get; }
    }
}
