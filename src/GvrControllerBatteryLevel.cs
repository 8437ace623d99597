/// <summary>
/// Controller battery charge levels from CriticalLow to Full, plus Error and Unknown.
/// </summary>
public enum GvrControllerBatteryLevel
{
  Error = -1,
  Unknown = 0,
  CriticalLow = 1,
  Low = 2,
  Medium = 3,
  AlmostFull = 4,
  Full = 5
}
