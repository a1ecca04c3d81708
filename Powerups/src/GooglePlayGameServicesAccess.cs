using Prime31;

/// <summary>
/// Signs in to Google Play Games; authenticating is true from the sign-in until the plug-in reports
/// how it went.
/// </summary>
public static class GooglePlayGameServicesAccess
{
	public static bool authenticating;
	
	public static void Authenticate()
	{
		authenticating = true;
		
		GPGManager.authenticationSucceededEvent += OnAuthenticationEnded;
		GPGManager.authenticationFailedEvent += OnAuthenticationEnded;
		
		PlayGameServices.authenticate();
	}
	
	private static void OnAuthenticationEnded(string message)
	{
		GPGManager.authenticationSucceededEvent -= OnAuthenticationEnded;
		GPGManager.authenticationFailedEvent -= OnAuthenticationEnded;
		
		authenticating = false;
	}
}
