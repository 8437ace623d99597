// Connection states of the Gvr controller.
public enum GvrConnectionState
{
  /// <summary>
  /// Error is the only negative value; values 0 to 3 follow the connection steps in order.
  /// </summary>
  Error = -1,
  Disconnected = 0,
  Scanning = 1,
  Connecting = 2,
  Connected = 3,
}
