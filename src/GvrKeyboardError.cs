/// Enum for GVR Keyboard service errors.
public enum GvrKeyboardError
{
  /// The keyboard service has unexpectedly died.
  UNKNOWN = 0,

  // User errors.  These may be surfaced to the user as feedback that they need to take action.
  // ------------------------------------------------------------------------------------------//

  /// Restart the Google VR Service for Daydream and/or update it to the latest version.
  SERVICE_NOT_CONNECTED = 1,

  // Development errors.  These should not be shown to end users since they represent bad build
  // configurations or development mistakes by the app.
  // ------------------------------------------------------------------------------------------//

  /// The phone does not recognize any supported languages.  This should not happen.  Ensure there
  /// is enough space available on the phone and update the Google VR Service for Daydream to the
  /// latest version.
  NO_LOCALES_FOUND = 2,

  /// Ensure the latest SDK is being used to compile apps using the keyboard.  Also verify the VR
  /// keyboard feature is enabled in the Android Daydream SDK.
  SDK_LOAD_FAILED = 3
}
