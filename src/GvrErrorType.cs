/// \enum GvrErrorType
///
/// \brief Enum for GVR error types.

public enum GvrErrorType {

  /// \var GVR_ERROR_TYPE_NONE
  /// \brief No Errors.
  None = 0,

  // Controller errors: 2 - 999999
  // -----------------------------------------------------------------//

  /// \var GVR_ERROR_CONTROLLER_CREATE
  /// \brief controller create failed.
  ControllerCreateFailed = 2,

  /// \var GVR_ERROR_FRAME_UNAVAILABLE
  /// \brief No frame available is available.
  NoFrameAavilable = 3,


  // Event errors: 1000000 - 1999999
  // -----------------------------------------------------------------//

  /// \var GVR_ERROR_NO_EVENT_AVAILABLE
  /// \brief No event is available.
  NoEventAvailable = 1000000,


  // Event property errors
  // -----------------------------------------------------------------//

  /// \var GVR_ERROR_NO_PROPERTY_AVAILABLE
  /// \brief No such property is available.
  NoPropertyAvailable = 1000001
}
