/*
 * Exercises ScreenshotManager, ShareSDKManager, PhoneCameraManager and UmengSDKManager through
 * their singletons, so the constructor reconfigures the shared ScreenshotManager for every test: a
 * role with an Animator, action id 2, a 30 by 40 expression crop at (10, 20), and a Caller object
 * whose Receiver records what is sent back. Captures are coroutines handed to CoroutineProvider by
 * Run. Results are checked by reading the written files back from the save folder and by searching
 * the log text that TestHost.Capture returns. Dispose undoes the static changes and empties the
 * folder so each test starts without files.
 */
using System;
using System.IO;
using System.Linq;
using cn.sharesdk.unity3d;
using SkiaSharp;
using UnityEngine;
using Xunit;

/// <summary>
/// The captures, sharing, login through ShareSDK, analytics and the phone camera.
/// </summary>
public class CaptureTests : IDisposable
{
	/// <summary>
	/// The singleton is shared by every test, so values set on it persist from one test to the next
	/// unless Dispose resets them.
	/// </summary>
	private readonly ScreenshotManager shots = ScreenshotManager.sInstance;
	private readonly GameObject caller = new GameObject("Caller");
	/// <summary>
	/// Records, in order, the message names that captures and shares send to caller; tests compare
	/// the whole list.
	/// </summary>
	private readonly Receiver receiver;
	private readonly IRole role = new GameObject("Role").AddComponent<IRole>();
	/// <summary>
	/// Every capture writes here; Files and Image read from the same folder.
	/// </summary>
	private readonly string folder = GlobalSetting.GetSaveShotPath();

	public CaptureTests()
	{
		// The full-screen captures below are expected at exactly this size, 64 by 1136.
		Screen.SetResolution(64, 1136, false);
		receiver = caller.AddComponent<Receiver>();
		role.gameObject.AddComponent<Animator>();
		// Loads the action table so the ids 1, 2 and 3 passed to GetActionAnimation in these tests
		// resolve.
		ActionAnimationConfig.LoadConfig(ActionAnimationConfig.FILE_NAME);
		shots.SetRole(role);
		shots.SetAnimationId(2);
		// The crop used by the head, animation and one-image captures; their files come out 30 by
		// 40.
		shots.ExpressionShareScreenBeginPoint = new Vector2(10, 20);
		shots.ExpressionShareScreenW = 30;
		shots.ExpressionShareScreenH = 40;
		// Native share calls are aimed at this object, which is why the Android log names Caller.
		AndroidAndIOSManager.sInstance.window = caller;
	}

	public void Dispose()
	{
		// The platform and the frame count are shared state that tests change, so both are put
		// back here.
		Application.platform = RuntimePlatform.LinuxPlayer;
		shots.AniShotCount = 9;
		// Deletes every file in the folder and zeroes CameraSceneImageNumber, as the first test
		// checks.
		shots.BeforeCameraSceneClean();
	}

	private static void Run(System.Collections.IEnumerator capture)
	{
		// Starts the capture enumerator; callers assert right after, so the capture must have run
		// to its end by the time this returns.
		CoroutineProvider.sInstance.StartCoroutine(capture);
	}

	/// <summary>
	/// The file's format, read from its first bytes, and its size.
	/// </summary>
	private string Image(string file)
	{
		byte[] bytes = File.ReadAllBytes(Path.Combine(folder, file));
		// Decides the format by content, not by name: PNG files start with 0x89 'P' and JPEG files
		// with 0xFF 0xD8, so JPEG data saved as .png reports "jpg".
		string format = bytes[0] == 0x89 && bytes[1] == (byte)'P' ? "png" : bytes[0] == 0xFF && bytes[1] == 0xD8 ? "jpg" : "?";
		using (SKBitmap bitmap = SKBitmap.Decode(bytes))
			return format + " " + bitmap.Width + "x" + bitmap.Height;
	}

	private string[] Files()
	{
		// Names are sorted so comparisons with expected arrays do not depend on the order the file
		// system lists them.
		return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
	}

	[Fact]
	public void MainAndCameraCaptures_WriteTheirFilesAndTellTheCaller()
	{
		Run(shots.MainScreenShot(caller));
		// The receiver must see GetScreenShotSuccess before GoShow, and the cut image, numbered 0,
		// holds JPEG data despite its .png name.
		Run(shots.CutMainImage(caller, 200, 900));

		Assert.Equal("png 64x1136", Image("mainscreenshot.png"));
		Assert.Equal("jpg 64x698", Image("mianCameraShotImage0.png"));
		Assert.Equal(new[] { "GetScreenShotSuccess", "GoShow" }, receiver.messages);

		// A nonzero count shows that BeforeCameraSceneClean resets it as well as deleting the
		// files.
		shots.CameraSceneImageNumber = 3;
		shots.BeforeCameraSceneClean();
		Assert.Empty(Files());
		Assert.Equal(0, shots.CameraSceneImageNumber);
	}

	[Fact]
	public void HeadAndRoleCaptures_ReplaceTheFolderAndNotifyAndroidOnly()
	{
		// An empty leftover file that the head capture must remove, leaving only its own image.
		File.WriteAllText(Path.Combine(folder, "old.png"), "");
		// The platform is not Android here, so no Android bridge call may appear in the log.
		string desktopLog = TestHost.Capture(() => Run(shots.HeadScreenShot()));
		Assert.Equal(new[] { "headscreenshot.png" }, Files());
		Assert.Equal("png 30x40", Image("headscreenshot.png"));
		Assert.DoesNotContain("Android", desktopLog);

		// On Android the change-role capture also calls the activity's ChangeRoleShare with the
		// caller's name, and sends only GetScreenShotSuccess.
		Application.platform = RuntimePlatform.Android;
		string androidLog = TestHost.Capture(() => Run(shots.ChangeRoleScreenShot(caller)));
		Assert.Equal(new[] { "changerolescreenshot.png" }, Files());
		Assert.Equal("jpg 64x1136", Image("changerolescreenshot.png"));
		Assert.Equal(new[] { "GetScreenShotSuccess" }, receiver.messages);
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.ChangeRoleShare(Caller)", androidLog);
	}

	[Fact]
	public void ExpressionCapture_FreezesTheActionsPose()
	{
		Run(shots.ExpressionScreenShot());

		Assert.Equal("jpg 64x1136", Image("expressionscreenshot.png"));
		// The capture leaves the animator stopped at speed 0.
		Assert.Equal(0f, role.GetAnimator().speed);
	}

	[Fact]
	public void AnimationCapture_WritesAFramePerTenthOfTheClipAndSharesThem()
	{
		// A 1.2 second clip at one frame per tenth of a second gives 12 frames, animation0 to
		// animation11, each cropped to 30 by 40.
		role.GetAnimator().runtimeAnimatorController = new RuntimeAnimatorController
		{
			animationClips = new[] { new AnimationClip { name = "Wave", length = 1.2f } }
		};
		// The role plays the action when the capture starts.
		role.Play(ActionAnimationConfig.GetActionAnimation(2));
		// This overload takes no action id; the log shows the expression image being shared.
		string log = TestHost.Capture(() => shots.AnimationScreenShot(caller));
		Assert.Equal(12, Files().Length);
		Assert.Equal("png 30x40", Image("animation11.png"));
		Assert.Contains("expressionscreenshot.png", log);

		// Without a clip the count it has is kept: 9 at first.
		role.GetAnimator().runtimeAnimatorController = null;
		shots.AniShotCount = 9;
		// The caller is hidden before the capture and must be active again afterwards, with the
		// animator back at speed 1.
		caller.SetActive(false);
		shots.AnimationScreenShot(caller, ActionAnimationConfig.GetActionAnimation(3));
		// Nine frames, 0 to 8, sorted the same way Files sorts them.
		Assert.Equal(Enumerable.Range(0, 9).Select(i => "animation" + i + ".png").OrderBy(f => f), Files());
		Assert.True(caller.activeSelf);
		Assert.Equal(1f, role.GetAnimator().speed);
	}

	[Fact]
	public void OneImageCapture_SharesTheExpressionImage()
	{
		// As in the animation test, a hidden caller must come back active; this path sends only
		// SetAllButtonEnable and shares one 30 by 40 PNG.
		caller.SetActive(false);
		string log = TestHost.Capture(() => shots.AnimationScreenShotOneImage(caller));

		Assert.Equal(new[] { "expressionscreenshot.png" }, Files());
		Assert.Equal("png 30x40", Image("expressionscreenshot.png"));
		Assert.True(caller.activeSelf);
		Assert.Equal(new[] { "SetAllButtonEnable" }, receiver.messages);
		Assert.Contains("share result :", log);
		// The closing quote shows the path is sent as a JSON string value ending in the image
		// name.
		Assert.Contains("/expressionscreenshot.png\"", log);

		// Passing an action also leads to a share.
		log = TestHost.Capture(() => shots.AnimationScreenShotOneImage(caller, ActionAnimationConfig.GetActionAnimation(1)));
		Assert.Contains("share result :", log);
	}

	[Theory]
	[InlineData(1, "expressionscreenshot.png")]
	[InlineData(2, "changerolescreenshot.png")]
	[InlineData(3, "mianCameraShotImage.png")]
	public void Share_HandsShareSDKTheImageOfItsType(int openType, string file)
	{
		// Before the file exists, Share fails with 404 and the full path, folder plus "/" plus the
		// name picked by openType: 1 expression, 2 change-role, 3 main camera image.
		string missing = TestHost.Capture(() => ShareSDKManager.sInstance.Share(openType, 1));
		Assert.Contains("fail! error code = 404; error msg = image not found: " + folder + "/" + file, missing);

		// An empty file is enough for the share to go through.
		File.WriteAllText(Path.Combine(folder, file), "");
		string shared = TestHost.Capture(() => ShareSDKManager.sInstance.Share(openType, 1));
		Assert.Contains("share result :", shared);
		Assert.Contains("\"image\":\"" + folder + "/" + file + "\"", shared);
		// opentype is sent as a string, "1" rather than 1.
		Assert.Contains("\"opentype\":\"" + openType + "\"", shared);
	}

	[Theory]
	[InlineData(PlatformType.QZone, "QQ")]
	[InlineData(PlatformType.SinaWeibo, "WB")]
	[InlineData(PlatformType.WeChat, "WX")]
	[InlineData(PlatformType.RenRen, "qc")]
	public void ThirdPartyLogins_LogsInWithThePlatformsType(PlatformType platform, string thirdType)
	{
		GetServerDataControler.GDC.serverAddress = TestHost.Server.Address;
		string log = TestHost.Capture(() =>
		{
			// Initialization opens ShareSDK for Root; after ShareSDK.close the second login fails
			// with 400 because the platform is no longer configured.
			ShareSDKManager.sInstance.Initialization("Root");
			ShareSDKManager.sInstance.ThirdPartyLogins(platform);
			ShareSDK.close();
			ShareSDKManager.sInstance.ThirdPartyLogins(platform);
		});

		// The server gets the device serial from UserInfo, a third-party id made of the
		// lower-cased platform name plus "-user", and the platform's type code: QZone QQ,
		// SinaWeibo WB, WeChat WX, RenRen qc.
		Assert.Contains("\"type\":\"login\",\"serial\":\"" + UserInfo.GetUserInfo.Serial_number + "\",\"thirdPartyId\":\"" + platform.ToString().ToLowerInvariant() + "-user\",\"thirdType\":\"" + thirdType + "\"", log);
		Assert.Contains("fail! error code = 400; error msg = " + platform + " is not configured", log);
	}

	[Fact]
	public void ThirdPartyLogins_WithoutAnIdEndsTheWait()
	{
		GetServerDataControler.GDC.serverAddress = TestHost.Server.Address;
		// Shown first so the test can check that a login without an id hides it.
		WindowManager.sInstance.Show("LoadingWindow");
		// A static flag; the finally puts it back so later tests get user info with an id.
		ShareSDK.userInfoHasId = false;
		try
		{
			string log = TestHost.Capture(() =>
			{
				ShareSDKManager.sInstance.Initialization("Root");
				ShareSDKManager.sInstance.ThirdPartyLogins(PlatformType.QZone);
			});
			Assert.Contains("Hide LoadingWindow", log);
			// No login request reaches the server when the user info has no id.
			Assert.DoesNotContain("\"type\":\"login\"", log);
		}
		finally
		{
			ShareSDK.userInfoHasId = true;
		}
	}

	[Fact]
	public void ResizeTexture_SamplesEachWay()
	{
		// One row of four pixels with red 0, 50, 100 and 150.
		Texture2D source = new Texture2D(4, 1, TextureFormat.ARGB32, false);
		source.SetPixels32(new[] { 0, 50, 100, 150 }.Select(r => new Color32((byte)r, 0, 0, 255)).ToArray());

		// Scale 0.75 gives 4 × 0.75 = 3 pixels. Bilinear 67 and 133 lie a third of the way from 50
		// to 100 and two thirds from 100 to 150; each Average value is the mean of a pair, (0 +
		// 50) / 2 = 25 and (100 + 150) / 2 = 125.
		Assert.Equal(new byte[] { 0, 50, 150 }, Reds(ScreenshotManager.ImageFilterMode.Nearest));
		Assert.Equal(new byte[] { 0, 67, 133 }, Reds(ScreenshotManager.ImageFilterMode.Biliner));
		Assert.Equal(new byte[] { 0, 25, 125 }, Reds(ScreenshotManager.ImageFilterMode.Average));

		byte[] Reds(ScreenshotManager.ImageFilterMode mode)
		{
			Texture2D target = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			// The target is resized in place and returned, whatever size it started at.
			Assert.Same(target, ScreenshotManager.ResizeTexture(source, target, mode, 0.75f));
			Assert.Equal(3, target.width);
			return target.GetPixels32().Select(c => c.r).ToArray();
		}

		// Enlarging reads no further than the source's last row and column.
		foreach (ScreenshotManager.ImageFilterMode mode in new[] { ScreenshotManager.ImageFilterMode.Nearest, ScreenshotManager.ImageFilterMode.Biliner })
		{
			// Scale 3 gives 12 by 3 = 36 pixels; Skip(33) keeps the last three, which must all
			// equal the last source pixel.
			Texture2D large = ScreenshotManager.ResizeTexture(source, new Texture2D(1, 1, TextureFormat.ARGB32, false), mode, 3f);
			Assert.Equal(new byte[] { 150, 150, 150 }, large.GetPixels32().Skip(33).Select(c => c.r).ToArray());
		}
	}

	[Fact]
	public void GetAPortForTexTure_ClearsPureWhiteAlone()
	{
		Texture2D texture = new Texture2D(3, 1, TextureFormat.ARGB32, false);
		texture.SetPixels32(new[] { new Color32(255, 255, 255, 255), new Color32(255, 255, 254, 255), new Color32(255, 255, 255, 200) });

		// Only the fully opaque pure white pixel loses its alpha; near-white and partly
		// transparent white keep theirs.
		shots.GetAPortForTexTure(ref texture);

		Assert.Equal(new byte[] { 0, 255, 0 }, texture.GetPixels32().Select(c => c.a).ToArray());
	}

	[Fact]
	public void PhoneCamera_ReachesTheAndroidActivityOnlyOnAndroid()
	{
		// Adding the component sets the static sInstance to it.
		PhoneCameraManager camera = new GameObject("Camera").AddComponent<PhoneCameraManager>();
		Assert.Same(camera, PhoneCameraManager.sInstance);

		string desktopLog = TestHost.Capture(() => camera.ActivateCamera());
		Application.platform = RuntimePlatform.Android;
		string androidLog = TestHost.Capture(() =>
		{
			camera.ActivateCamera();
			camera.ActivateExpressionCamera();
		});

		Assert.DoesNotContain("Android", desktopLog);
		// The two calls pass different names to the same activity method.
		Assert.Contains("currentActivity.StartCameraActivity(androidCamera)", androidLog);
		Assert.Contains("currentActivity.StartCameraActivity(ExpCamera)", androidLog);

		// On an iPhone both reach the native iOS entry points, which are not on this machine.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Throws<DllNotFoundException>(() => camera.ActivateCamera());
		Assert.Throws<DllNotFoundException>(() => camera.ActivateExpressionCamera());
	}

	[Fact]
	public void Umeng_StartsTheLevelsItIsGiven()
	{
		string log = TestHost.Capture(() =>
		{
			// Initialization starts the level Start; SendStart starts whatever level it is given.
			UmengSDKManager.sInstance.Initialization();
			UmengSDKManager.sInstance.SendStart("Shop");
		});

		Assert.Contains("Umeng: start level Start", log);
		Assert.Contains("Umeng: start level Shop", log);
	}
}
