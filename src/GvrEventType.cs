/// \enum GvrEventType
///
/// \brief Enum for different event types
/// \ingroup events

public enum GvrEventType {
  /// \var GVR_EVENT_INVALID
  /// \brief Indicates an error fetching event types.
  Invalid = -1,

  /// \var GVR_EVENT_RECENTER
  /// \brief Recenter event which is asynchronously pushed from GVR service. It holds recenter info.
  Recenter = 1,

  /// \var GVR_EVENT_SAFETY_REGION_EXIT
  /// \brief Safety region exit event which is being pushed from GVR service. It denotes that some
  /// area around the user is no longer safe to be viewed due to some chaperone service
  /// (device camera usually).
  SafetyRegionExit = 2,

  /// \var GVR_EVENT_SAFETY_REGION_ENTER
  /// \brief Safety region enter event which is asynchronously pushed from GVR service. This
  /// indicates a banner that covers areaarround the user is no longer being shown and comfortable
  /// interaction can be done again.
  SafetyRegionEnter = 3
}
