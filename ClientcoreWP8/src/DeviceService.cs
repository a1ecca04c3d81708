using System;

namespace ClientcoreWP8  {
  public class DeviceService {

    public static void ShowAlert (string title, string message)  {
    }

    public static System.String GetCurrentLanguage ()  {
      // Always null, so callers must handle having no language value.
      return null;
    }
    //Methode zum Ermitteln der verfügbaren RAM vom Betriebssystem
    public static System.Int64 GetApplicationMemoryUsageLimit()  {
      return System.Int64.MaxValue;
    }
  }
}
