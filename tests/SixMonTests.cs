/*
 * Tests the game window by clicking its buttons in code and pumping the Windows Forms message loop
 * until timer-driven playback settles. xUnit builds a fresh instance per test, so each test gets
 * its own shown form, its six coloured buttons and a closer timer that records and dismisses any
 * message box. Tests read the form's public aSecuencia to know which buttons to click, and Pump
 * polls until a condition holds.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SixMon;
using Xunit;

public class SixMonTests : IDisposable
{
	readonly frmSixMon form = new frmSixMon();
	readonly Button[] six;
	readonly Timer closer = new Timer { Interval = 100 };
	string message;

	public SixMonTests()
	{
		// A message box runs its own loop; this timer reads its caption and closes it.
		closer.Tick += delegate {
			// Each tick closes at most one other form, and message keeps the caption of the last
			// form closed.
			foreach (Form open in Application.OpenForms)
				if (open != form) { message = open.Text; open.Close(); return; }
		};
		closer.Start();
		form.Show();
		six = Enumerable.Range(1, 6).Select(i => Find("btn" + i)).ToArray();
	}

	public void Dispose() { closer.Dispose(); form.Dispose(); }

	Button Find(string name) { return (Button)form.Controls[name]; }

	bool Enabled() { return six.All(b => b.Enabled); }

	static void Pump(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			// A condition that never comes true fails the test after 30 seconds instead of hanging
			// the run.
			Assert.True(clock.Elapsed.TotalSeconds < 30, "timed out");
			// Processing messages here lets the form's timer and the closer tick on this thread
			// between polls.
			Application.DoEvents();
			System.Threading.Thread.Sleep(5);
		}
	}

	void NewGame()
	{
		Find("btnComienzo").PerformClick();
		Pump(Enabled);
	}

	[Fact]
	public void StartShowsColouredButtonsDisabled()
	{
		Assert.DoesNotContain(six, b => b.Enabled);
		Assert.True(Find("btnComienzo").Enabled && Find("btnSalir").Enabled);
	}

	[Fact]
	public void NewGameDrawsTwentyStepsAndLightsTheFirst()
	{
		Find("btnComienzo").PerformClick();
		Assert.All(form.aSecuencia, b => Assert.Contains(b, six));
		var first = form.aSecuencia[0];
		var own = first.BackColor;
		// First wait for the step to light, then for playback to end, then check that the colour
		// was put back.
		Pump(() => first.BackColor != own);
		Pump(Enabled);
		Assert.Equal(own, first.BackColor);
	}

	[Fact]
	public void RepeatedRoundPlaysBackOneStepLonger()
	{
		NewGame();
		var own = six.Select(b => b.BackColor).ToArray();
		int lit = 0;
		bool wasLit = false;
		form.aSecuencia[0].PerformClick();
		Assert.False(Enabled());
		Pump(() => {
			// This counts transitions from no button lit to some button lit, so each playback step
			// adds one.
			bool isLit = Enumerable.Range(0, 6).Any(i => six[i].BackColor != own[i]);
			if (isLit && !wasLit) lit++;
			wasLit = isLit;
			return Enabled();
		});
		Assert.Equal(2, lit);
	}

	[Fact]
	public void WrongButtonEndsTheGame()
	{
		NewGame();
		six.First(b => b != form.aSecuencia[0]).PerformClick();
		Assert.Equal("Fin del Juego", message);
		Assert.DoesNotContain(six, b => b.Enabled);
	}

	[Fact]
	public void TwentyRoundsWin()
	{
		// Reflection reaches the private timer, and an interval of 1 makes the nineteen playbacks
		// fast.
		var timer = (Timer)typeof(frmSixMon).GetField("tmrTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		timer.Interval = 1;
		NewGame();
		for (int round = 0; round < 19; round++)
		{
			for (int step = 0; step <= round; step++) form.aSecuencia[step].PerformClick();
			Assert.Null(message);
			Pump(Enabled);
		}
		// The last round clicks all twenty steps, which should win the game.
		for (int step = 0; step < 20; step++) form.aSecuencia[step].PerformClick();
		Assert.Equal("FELICITACIONES", message);
		Assert.DoesNotContain(six, b => b.Enabled);
	}

	[Fact]
	public void SalirClosesTheWindow()
	{
		Find("btnSalir").PerformClick();
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void NewGameWhileAStepIsLitRestoresItsColour()
	{
		Find("btnComienzo").PerformClick();
		var first = form.aSecuencia[0];
		var own = first.BackColor;
		Pump(() => first.BackColor != own);
		Find("btnComienzo").PerformClick();
		Assert.Equal(own, first.BackColor);
	}

	[Fact]
	public void EachButtonLightsInItsBrighterColour()
	{
		var brighter = new[] { Color.Tomato, Color.Violet, Color.Gold, Color.LimeGreen, Color.Orchid, Color.DodgerBlue };
		for (int i = 0; i < 6; i++)
		{
			Find("btnComienzo").PerformClick();
			// The first step is replaced before it lights, so each pass checks button i's lit
			// colour.
			form.aSecuencia[0] = six[i];
			Pump(() => six[i].BackColor == brighter[i]);
		}
	}
}
