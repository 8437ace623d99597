// Statuses returned by the Gvr Controller API.
public enum GvrControllerApiStatus
{
  /// <summary>
  /// Ok is 0 and Error is -1; the positive values are failure reasons.
  /// </summary>
  Error = -1,
  Ok = 0,
  Unsupported = 1,
  NotAuthorized = 2,
  Unavailable = 3,
  ApiServiceObsolete = 4,
  ApiClientObsolete = 5,
  ApiMalfunction = 6,
}
