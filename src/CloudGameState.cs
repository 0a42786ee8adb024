/// <summary>
/// Plain value type for a cloud save: copies are independent, and a default instance holds zero in
/// every field.
/// </summary>
public struct CloudGameState {
  public int unlockedLevels;
  public int currentLevel;
  public int licenseCode;
  /// <summary>
  /// Stores the three values exactly as given; no range or consistency check is made here.
  /// </summary>
  public CloudGameState(int unlockedLevels, int currentLevel, int licenseCode) {
    this.unlockedLevels = unlockedLevels;
    this.currentLevel = currentLevel;
    this.licenseCode = licenseCode;
  } // end public CloudGameState(int unlockedLevels, int currentLevel, int licenseCode)
} // end public struct CloudGameState
