/*
 * Builds each widget on its own GameObject and drives it with SendMessage under the callback names
 * NGUI and Unity use (OnClick, OnPress, Update, Start, LateUpdate), then reads back labels,
 * sprites, active flags and transforms. Where a widget reports to another object, a Receiver or
 * delegates record what it sent. Dispose clears Input.touches and Camera.main, which are static
 * and would otherwise carry into later tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The NGUI widgets, the input scripts and the daily quests, driven as NGUI and Unity drive them.
/// </summary>
public class WidgetTests : IDisposable
{
	public void Dispose()
	{
		Input.touches.Clear();
		Camera.main = null;
	}

	private static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void SetPoint_MovesWrapAndTellTheTarget()
	{
		SetPoint point = Make<SetPoint>("Point");
		point.numberLabel = Make<UILabel>("Label");
		Receiver target = Make<Receiver>("Target");
		point.targetFunctionObj = target.gameObject;

		// The label shows position + 1 out of the count; messages to the target carry the
		// zero-based position.
		point.InitPoint(3);
		Assert.Equal("1 / 3", point.numberLabel.text);
		// Trace: left from the first wraps to 3 / 3 (sends 2); right wraps to 1 / 3 (sends 0);
		// right again gives 2 / 3 (sends 1).
		point.MoveLeft();
		Assert.Equal("3 / 3", point.numberLabel.text);
		point.MoveRight();
		point.MoveRight();
		Assert.Equal("2 / 3", point.numberLabel.text);
		// SetNowNumber takes the zero-based position, so 2 is the last and the next right wraps to
		// 1 / 3 (sends 0).
		point.SetNowNumber(2);
		point.MoveRight();
		Assert.Equal("1 / 3", point.numberLabel.text);
		Assert.Equal(new[] { "SetPackageDisplay 2", "SetPackageDisplay 0", "SetPackageDisplay 1", "SetPackageDisplay 0" }, target.messages);

		// A count of 0 leaves the label at "1 / 3".
		point.InitPoint(0);
		Assert.Equal("1 / 3", point.numberLabel.text);
		point.OverSelf();
		Assert.False(point.gameObject.activeSelf);
	}

	[Fact]
	public void SetLittleImage_ShowsOneImagePerItemOfNine()
	{
		SetPoint point = Make<SetPoint>("Point");
		for (int i = 0; i < 9; i++)
			point.littleImageList.Add(Make<UISprite>("Little" + i));

		// Four names show the first four of the nine images and hide the rest; each visible image
		// is 75 wide.
		point.SetLittleImage("HairAtlas", new List<string> { "a", "b", "c", "d" });
		Assert.Equal(new[] { true, true, true, true, false, false, false, false, false }, point.littleImageList.ConvertAll(s => s.gameObject.activeSelf));
		Assert.Equal(75, point.littleImageList[3].width);

		Color red = new Color(1, 0, 0, 1);
		// The colour overload shows one image per colour in the same way and tints it.
		point.SetLittleImage(new List<Color> { red, red });
		Assert.Equal(new[] { true, true, false }, point.littleImageList.GetRange(0, 3).ConvertAll(s => s.gameObject.activeSelf));
		Assert.Equal(red, point.littleImageList[1].color);
	}

	[Fact]
	public void SetMoney_ShowsOneLayoutAndHandsClicksOn()
	{
		DisplayWidgetSetButton panel = Make<DisplayWidgetSetButton>("Panel");
		panel.infoLabel = Make<UILabel>("Info").gameObject;
		panel.moneyImage = new GameObject("Money");
		panel.otherMoneyImage = new GameObject("OtherMoney");
		panel.moneyLabel = Make<UILabel>("MoneyLabel");
		panel.otherMoneyLabel = Make<UILabel>("OtherMoneyLabel");
		panel.moneyBuyButton = Make<UISprite>("Buy").gameObject;
		panel.moneyBuyButton2 = Make<UISprite>("Buy2").gameObject;
		panel.moneyBuyButton2.AddComponent<BoxCollider>();
		panel.otherMoneyBuyButton2 = new GameObject("OtherBuy2");
		panel.CancelButton = new GameObject("Cancel");
		List<string> clicks = new List<string>();
		panel.OnClickSureBuyMoney1 = go => clicks.Add("money1 " + go.name);
		panel.OnClickSureBuyOtherMoeny2 = go => clicks.Add("other2 " + go.name);
		panel.OnClickCancel = go => clicks.Add("cancel");

		// Info layout: text shown, prices hidden, the buy button set to sc_yes.
		panel.SetMoney("owned", true);
		Assert.Equal("owned", panel.infoLabel.GetComponent<UILabel>().text);
		Assert.True(panel.infoLabel.activeSelf);
		Assert.False(panel.moneyImage.activeSelf);
		Assert.Equal("sc_yes", panel.moneyBuyButton.GetComponent<UISprite>().spriteName);
		// Each click goes to the matching delegate with the clicked object, as the last assertion
		// checks.
		panel.moneyBuyButton.SendMessage("OnClick");

		// Two-price layout at x -220; with false the second button shows sc_buy_jb2 with its
		// collider off.
		panel.SetMoney("10", "20", false);
		Assert.False(panel.infoLabel.activeSelf);
		Assert.True(panel.moneyImage.activeSelf && panel.otherMoneyImage.activeSelf && panel.moneyBuyButton2.activeSelf);
		Assert.False(panel.moneyBuyButton.activeSelf);
		Assert.Equal(-220f, panel.moneyImage.transform.localPosition.x);
		Assert.False(panel.moneyBuyButton2.GetComponent<BoxCollider>().enabled);
		Assert.Equal("sc_buy_jb2", panel.moneyBuyButton2.GetComponent<UISprite>().spriteName);
		panel.otherMoneyBuyButton2.SendMessage("OnClick");
		panel.CancelButton.SendMessage("OnClick");

		// One-price layout at x -70, with the other price and both second buttons hidden and the
		// sprite sc_buy0.
		panel.SetMoney("30", false);
		Assert.Equal("30", panel.moneyLabel.text);
		Assert.Equal(-70f, panel.moneyImage.transform.localPosition.x);
		Assert.False(panel.otherMoneyImage.activeSelf || panel.moneyBuyButton2.activeSelf || panel.otherMoneyBuyButton2.activeSelf);
		Assert.Equal("sc_buy0", panel.moneyBuyButton.GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { "money1 Buy", "other2 OtherBuy2", "cancel" }, clicks);
	}

	[Fact]
	public void MyDrag_MovesTheParentByTheScaledTouchWhilePressed()
	{
		// At this resolution the parent moves twice the touch delta.
		Screen.SetResolution(320, 568, false);
		MyDrag drag = Make<MyDrag>("Drag");
		drag.myParent = new GameObject("Parent").transform;

		// Without OnPress(true) the touches move nothing.
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Moved, 110, 105);
		Assert.Equal(0f, drag.myParent.localPosition.x);

		drag.gameObject.SendMessage("OnPress", true);
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Moved, 110, 105);
		Touch(TouchPhase.Moved, 111, 105);
		// Total delta (11, 5), from Began at (100, 100) to (111, 105), doubled to (22, 10).
		Assert.Equal(new Vector3(22, 10, 0), drag.myParent.localPosition);

		void Touch(TouchPhase phase, float x, float y)
		{
			// One touch per frame, then an Update to process it.
			Input.touches.Clear();
			Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
			drag.gameObject.SendMessage("Update");
		}
	}

	[Fact]
	public void ChangeDirection_TurnsBy180MoreEachClick()
	{
		ChangeDirection turn = Make<ChangeDirection>("Turn");
		turn.targetTransform = new GameObject("Target").transform;

		// Each click adds 180 to y; the second reads 360, not 0.
		turn.gameObject.SendMessage("OnClick");
		Assert.Equal(180f, turn.targetTransform.localEulerAngles.y);
		turn.gameObject.SendMessage("OnClick");
		Assert.Equal(360f, turn.targetTransform.localEulerAngles.y);
	}

	[Fact]
	public void UIViewport_FitsTheCameraBetweenTheMarkers()
	{
		// Orthographic size 400 at (500, 400) on a 1000 by 800 screen shows x 0..1000 and y 0..800
		// in world units.
		Screen.SetResolution(1000, 800, false);
		Camera.main = Make<Camera>("Main");
		Camera.main.transform.position = new Vector3(500, 400, 0);
		Camera.main.orthographicSize = 400;
		GameObject viewport = new GameObject("Viewport");
		viewport.AddComponent<Camera>();
		UIViewport fit = viewport.AddComponent<UIViewport>();
		fit.topLeft = new GameObject("TopLeft").transform;
		fit.topLeft.position = new Vector3(100, 600, 0);
		fit.bottomRight = new GameObject("BottomRight").transform;
		fit.bottomRight.position = new Vector3(500, 200, 0);

		viewport.SendMessage("Start");
		// Start before LateUpdate, as Unity calls them.
		viewport.SendMessage("LateUpdate");

		// Top-left (100, 600) maps to (0.1, 0.75) and bottom-right (500, 200) to (0.5, 0.25),
		// giving x 0.1, y 0.25, width 0.4, height 0.5.
		Assert.True(new Rect(0.1f, 0.25f, 0.4f, 0.5f) == viewport.GetComponent<Camera>().rect);
		Assert.Equal(0.5f, viewport.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void DailyQuest_ReportsAllDoneOnce()
	{
		// Quest reports go to TestHost.Server.
		GetServerDataControler.GDC.serverAddress = TestHost.Server.Address;
		DailyQuest daily = new DailyQuest();
		for (int i = 1; i <= 5; i++)
			daily.QuestList.Add(new Quest { id = i.ToString() });

		string log = TestHost.Capture(() =>
		{
			// Quests 1 and 2 start done; finishing 3 and 4 leaves only 5, the last in the list.
			daily.Initialization("1,2");
			daily.FinishQuest("3");
			Assert.False(daily.isAllDone);
			daily.FinishQuest("4");
			// Finishing 4 again must not report a second time.
			daily.FinishQuest("4");
		});

		Assert.True(daily.QuestList[1].haveDone);
		Assert.False(daily.QuestList[4].haveDone);
		// The last quest's id is sent once when all the others are done, and quest 5 itself stays
		// unmarked.
		Assert.Equal(1, TestHost.Count(log, "{\"type\":\"messionComplete\",\"questId\":\"5\"}"));

		DailyQuest done = new DailyQuest();
		done.QuestList.Add(new Quest { id = "1" });
		// With one quest, that quest is the last, so the list counts as all done at once while the
		// quest stays unmarked.
		done.Initialization("1");
		Assert.True(done.isAllDone);
		Assert.False(done.QuestList[0].haveDone);
	}
}
