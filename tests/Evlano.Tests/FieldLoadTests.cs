using System.Collections.Generic;
using System.IO;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class FieldLoadTests
    {
        [Fact]
        public void MadeFieldLoadsAsFrmMainLoadsIt()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = MadeField.Sample(manager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                List<string> messages = manager.GetMessages(false);
                Assert.Equal(new[] { "Hello there!{END}", "{RED}Danger{WHITE}, {CLOUD}!\nRun{END}", "Bye.{END}" }, messages);
                Assert.Equal(2, manager.Entities.Count);
                Assert.Equal("door", manager.Entities[1].Name);
                Assert.Equal(eventOpCodes.EVT_WINDOW, manager.Entities[1].Scripts[1][0].OpCode);
                Assert.Equal(eventOpCodes.EVT_MESSAGE, manager.Entities[1].Scripts[1][1].OpCode);
                Assert.Equal(4u, manager.Entities[1].Scripts[2].Length);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
