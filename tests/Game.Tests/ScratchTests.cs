using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests
{
    public class ScratchTests : GameTest
    {
        readonly ITestOutputHelper o;
        public ScratchTests(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Scratch()
        {
            Object.DontDestroyOnLoad(Host.Build(() => Make.Add<SavesAllFunctions>("Saves")).gameObject);
            SavesAllFunctions.Local = true;
            Host.LoadScene("f_GreenMap");
            Host.Seconds(0.6f);
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            PlayerMain p = PlayerMain.Instance;
            RaycastHit hit; bool any = Physics.Raycast(new Ray(p.m_MainCamera.position, p.m_MainCamera.forward), out hit, 40f);
            o.WriteLine("ray " + any + " " + (any ? hit.transform.name + " " + hit.point : "") + " cam " + p.m_MainCamera.name + p.m_MainCamera.position + p.m_MainCamera.forward);
            o.WriteLine(string.Join("\n", Log.Where(l => !l.StartsWith("LOAd"))));
            o.WriteLine(Commands.Show());
        }
    }
}
