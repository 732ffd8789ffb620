/*
 * Checks that Alarm.CheckGroup follows GroupFilter, a semicolon list of numbers and ranges. A new
 * Alarm accepts any group, a new filter takes effect at once, and blanks around pieces and ranges
 * are ignored.
 */
using MobileAccessConfiguration;
using Xunit;

namespace MobileAccessConfiguration.Tests
{
    public class AlarmTests
    {
        [Fact]
        public void CheckGroup_FollowsTheCurrentFilter()
        {
            Alarm alarm = new Alarm();
            Assert.True(alarm.CheckGroup(42));
            alarm.GroupFilter = "1;5-9";
            Assert.True(alarm.CheckGroup(1));
            Assert.True(alarm.CheckGroup(7));
            // 3 lies between 1 and 5-9, so it is rejected.
            Assert.False(alarm.CheckGroup(3));
            alarm.GroupFilter = "3";
            Assert.True(alarm.CheckGroup(3));
            Assert.False(alarm.CheckGroup(7));
        }

        [Fact]
        public void CheckGroup_SkipsBlanksAroundPieces()
        {
            Alarm alarm = new Alarm { GroupFilter = "1; 5 - 9; " };
            Assert.True(alarm.CheckGroup(7));
            Assert.False(alarm.CheckGroup(10));
        }
    }
}
