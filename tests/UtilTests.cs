/*
 * Checks that cutVal returns only the body of a complete reply at the string's start, ignoring
 * trailing data, and returns null for incomplete or offset input.
 */
using FenneLia.Utils;
using Xunit;

namespace CyvoToUpg.Tests
{
    public class UtilTests
    {
        [Fact]
        public void CutValReturnsTheBodyOnlyOfACompleteReplyAtTheStart()
        {
            Assert.Equal(",02,,1", Util.cutVal(Constants.SUCC));
            Assert.Equal(",02,,1", Util.cutVal(Constants.SUCC + "$$001"));
            Assert.Null(Util.cutVal("$$001006,02,"));
            Assert.Null(Util.cutVal("$$00"));
            // Input that does not begin with the prefix gives null, even when a full reply follows
            // it.
            Assert.Null(Util.cutVal("OK" + Constants.SUCC));
        }
    }
}
