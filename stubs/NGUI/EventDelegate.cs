// Stand-in for NGUI's EventDelegate (NGUI not available here).
public class EventDelegate {
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) {
		callback = call;
	}

	// Runs the callback; false if there is none.
	public bool Execute() {
		if (callback == null) {
			return false;
		}
		callback();
		return true;
	}
}
