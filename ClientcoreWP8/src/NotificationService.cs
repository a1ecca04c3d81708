/*
 * Offers one static, parameterless method that callers invoke without needing an instance.
 */
namespace ClientcoreWP8  {
  public class NotificationService {

    public static void ResetBadgeCounter ()  {
    }
  }
}
