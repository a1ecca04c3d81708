/*
 * Runs one state at a time. SetState calls OnExitState on the old state, then switches and calls
 * OnEnterState on the new one. Update and LateUpdate pass through to the current state and do
 * nothing while no state is set.
 */
namespace Utils {
    /// <summary>
    /// Flexible finite-state machine implementation.
    /// </summary>
    public class FiniteStateMachine {
        private FiniteStateMachineState currentState;

        public void SetState(FiniteStateMachineState newState) {
            // Setting the state that is already current does nothing, so its hooks do not run
            // again.
            if (newState != currentState) {
                if (currentState != null) {
                    currentState.OnExitState();
                }
                currentState = newState;
                // newState must be non-null, because OnEnterState is called on it without a check.
                newState.OnEnterState();
            }
        }

        public void Update() {
            if (currentState != null) {
                currentState.Update();
            }
        }

        public void LateUpdate() {
            if (currentState != null) {
                currentState.LateUpdate();
            }
        }
    }

    /// <summary>
    /// Base state for finite-state machine
    /// </summary>
    public abstract class FiniteStateMachineState {
        public virtual void OnEnterState() { }
        public virtual void OnExitState() { }
        public virtual void Update() { }
        public virtual void LateUpdate() { }
    }
}
