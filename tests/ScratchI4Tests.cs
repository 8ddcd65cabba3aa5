using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace TimeManagerEngine.Tests
{
	public class ScratchI4Tests : GameTest
	{
		private readonly ITestOutputHelper o;
		public ScratchI4Tests(ITestOutputHelper o) { this.o = o; }

		[Fact]
		public void Scratch()
		{
			Run("type NameInput Bob", "click OkButton", "click PlayButton");
			for (int i = 0; i < 15; i++)
			{
				o.WriteLine(Time.time + " " + Application.loadedLevelName);
				EngineLoop.Run(0.5f);
			}
			GameObject holder = GameObject.Find("Panels");
			o.WriteLine("holder " + holder.transform.localPosition);
			o.WriteLine(Run("click NextButton"));
			o.WriteLine("holder " + holder.transform.localPosition);
			o.WriteLine(Run("click NextButton"));
			o.WriteLine("holder " + holder.transform.localPosition);
			o.WriteLine(Run("wait 1", "click NextButton", "wait 1", "click NextButton", "wait 1"));
			o.WriteLine("holder " + holder.transform.localPosition);
			o.WriteLine(Run("click NextButton", "wait 5", "look"));
		}
	}
}
