/*
 * Builds a fresh Root object for each test: the constructor empties the catalogue, points the
 * version check and GetServerDataControler at TestHost.Server, adds PisApplication while capturing
 * the log of its Awake, then sends Start and captures that log too. Tests assert on those two
 * logs, on which windows are active, and on requests sent to the server. Dispose clears the
 * catalogue, roles, windows and held keys, which are static and would leak into the next test.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: PisApplication on the root object, its prompts, its error handling and its quit,
/// against the game server stand-in.
/// </summary>
public class StartTests : IDisposable
{
	private readonly GameObject root = new GameObject("Root");
	private PisApplication application;
	private readonly string awakeLog;
	private readonly string startLog;

	public StartTests()
	{
		TestHost.ResetCatalogue();
		NetworkManager.sInstance.versionMessage = TestHost.Server.Address + "/app/appmanager?type=getClientUpdate";
		GetServerDataControler.GDC.serverAddress = TestHost.Server.Address;
		// AddComponent runs Awake at once; Start has to be sent by hand afterwards.
		awakeLog = TestHost.Capture(() => application = root.AddComponent<PisApplication>());
		startLog = TestHost.Capture(() => root.SendMessage("Start"));
	}

	public void Dispose()
	{
		TestHost.ResetCatalogue();
		RoleManager.sInstance.ClearRoleList();
		WindowManager.sInstance.HideAll();
		Input.keysDown.Clear();
	}

	private static bool Shown(string name)
	{
		GameObject window = WindowManager.sInstance.GetWindow(name);
		// A window counts as shown only if it exists and is active.
		return window != null && window.activeSelf;
	}

	[Fact]
	public void Start_LoadsTheCatalogueLogsTheVersionAndShowsLogin()
	{
		// Awake opens ShareSDK for Root, starts the Umeng Start level and loads both configs;
		// Start asks the server for client updates and shows the login window.
		Assert.Contains("ShareSDK: open YOUR_SHARESDK_APP_KEY for Root", awakeLog);
		Assert.Contains("Umeng: start level Start", awakeLog);
		Assert.NotNull(ItemConfig.GetItem(1001));
		Assert.NotNull(ActionAnimationConfig.GetActionAnimation(2));
		Assert.Contains("{\"type\":\"getClientUpdate\"}", startLog);
		Assert.True(Shown("LoginWindow"));
		Assert.Equal(ApplicationState.AS_Login, ApplicationStateManager.sInstance.CurrentState);
		Assert.Same(root, AndroidAndIOSManager.sInstance.window);
	}

	[Fact]
	public void Escape_HidesTheWindowShownLast()
	{
		// DownRole shows a prompt above the login window.
		application.DownRole();
		// The key stays held, so each Update below sees Escape again.
		Input.keysDown.Add(KeyCode.Escape);

		// The first Escape hides the prompt, the second the login window beneath it.
		root.SendMessage("Update");
		Assert.False(Shown("PromptBoxWindow"));
		Assert.True(Shown("LoginWindow"));

		root.SendMessage("Update");
		Assert.False(Shown("LoginWindow"));
	}

	[Fact]
	public void PromptClick_SendsItsFunctionUnlessEmpty()
	{
		application.DownRole();
		GameObject prompt = WindowManager.sInstance.GetWindow("PromptBoxWindow");
		// DownRole's prompt text; a click closes it.
		Assert.Equal("info_0082", prompt.GetComponent<UILabel>().text);
		prompt.SendMessage("OnClick");
		Assert.False(Shown("PromptBoxWindow"));

		// OnBueFail sets haveInfoWindow and shows info_0031; clicking this prompt leaves it open.
		application.OnBueFail();
		Assert.True(WindowManager.sInstance.haveInfoWindow);
		Assert.Equal("info_0031", prompt.GetComponent<UILabel>().text);
		prompt.SendMessage("OnClick");
		Assert.True(Shown("PromptBoxWindow"));
	}

	[Fact]
	public void FindErrorToMain_EmptiesTheRolesAndComesBackToLogin()
	{
		RoleManager.sInstance.AddRole(new UserRole { Id = "a" });
		application.DownRole();
		WindowManager.sInstance.Show("ShareMoneyWindow");

		// Leaves no roles, closes the prompt and other windows and returns to login.
		root.SendMessage("FindErrorToMain");

		Assert.Empty(RoleManager.sInstance.GetRoleList());
		Assert.False(Shown("PromptBoxWindow"));
		Assert.False(Shown("ShareMoneyWindow"));
		Assert.True(Shown("LoginWindow"));
	}

	[Fact]
	public void GetWorkIP_MovesTheLaterRequestsToTheReplysIp()
	{
		GetServerDataControler.GDC.serverAddress = TestHost.Server.Address.Replace("127.0.0.1", "localhost");

		string log = TestHost.Capture(() =>
		{
			GetServerDataControler.GDC.GetWorkIP(root);
			// The next request uses the new address and sends questId as a string.
			GetServerDataControler.GDC.MessionComplete(null, "3");
		});

		Assert.Equal(TestHost.Server.Address, GetServerDataControler.GDC.serverAddress);
		Assert.Contains("{\"type\":\"messionComplete\",\"questId\":\"3\"}", log);
	}

	[Fact]
	public void RequestToADeadPort_LogsAnErrorAndSendsFindErrorToMain()
	{
		// A port no server listens on, so every request fails with a refused connection.
		GetServerDataControler.GDC.serverAddress = "http://127.0.0.1:" + GameServer.FreePort();
		RoleManager.sInstance.AddRole(new UserRole { Id = "a" });
		application.DownRole();

		string log = TestHost.Capture(() =>
		{
			GetServerDataControler.GDC.Login("serial", "id", TTYPE.QQ, null);
			// Just after the failed Login the role is still listed; by the end of the block it is
			// gone.
			Assert.Single(RoleManager.sInstance.GetRoleList());
			GetServerDataControler.GDC.GetWorkIP(root);
		});

		Assert.Contains("refused", log);
		Assert.Empty(RoleManager.sInstance.GetRoleList());
		Assert.False(Shown("PromptBoxWindow"));
		Assert.True(Shown("LoginWindow"));
	}

	[Fact]
	public void Quit_ClosesShareSDKOnce()
	{
		string log = TestHost.Capture(() =>
		{
			application.Quit();
			root.SendMessage("OnApplicationQuit");
			GameObject other = new GameObject("Other");
			other.AddComponent<PisApplication>();
			other.SendMessage("OnApplicationQuit");
		});

		// Quit plus OnApplicationQuit on Root, and OnApplicationQuit on a second PisApplication,
		// log two closes between them.
		Assert.Equal(2, TestHost.Count(log, "ShareSDK: close"));
	}
}
