/*
 * Tests the view model base classes through the nested Item class, which wraps Bind and AddEvent
 * in public methods. The tests cover two-way binding with old/new callbacks, suppression of
 * equal-value sets, field storage under property names, bounding rectangles and edge setters. They
 * also check the typed command's parameter conversion.
 */
using System;
using NorriLia.ViewModel;
using Xunit;

namespace NorriLia.Tests
{
    public class ViewModelTests
    {
        class Item : SizedViewModelBase
        {
            /// <summary>
            /// Count and Total call Get/Set without a name, while Name passes "Name" explicitly;
            /// both forms must store under the property's own name.
            /// </summary>
            public int Count { get { return Get<int>(); } set { Set(value); } }
            public int Total { get { return Get<int>(); } set { Set(value); } }
            public string Name { get { return this.Get<string>("Name"); } set { this.Set("Name", value); } }
            public int Events;

            public void BindTo(ViewModelBase source, string path, string target, Action<string, object, object> action)
            {
                Bind(source, path, target, action);
            }

            public void CountEvents(string name)
            {
                AddEvent(name, () => Events++);
            }
        }

        /// <summary>
        /// Binding copies the source value at once, so Total becomes 1. A later source change
        /// reaches Total and calls back with old 1 and new 2, and changing Total writes back to
        /// Count.
        /// </summary>
        [Fact]
        public void BindCopiesBothWaysAndCallsBackWithOldAndNewValues()
        {
            var source = new Item { Count = 1 };
            var target = new Item();
            object oldValue = null;
            object newValue = null;
            target.BindTo(source, "Count", "Total", (name, o, n) => { oldValue = o; newValue = n; });
            Assert.Equal(1, target.Total);

            source.Count = 2;
            Assert.Equal(2, target.Total);
            Assert.Equal(1, oldValue);
            Assert.Equal(2, newValue);

            target.Total = 7;
            Assert.Equal(7, source.Count);
        }

        /// <summary>
        /// The second Set of 3 finds an equal value, so PropertyChanged and the Count event each
        /// fire once, not twice.
        /// </summary>
        [Fact]
        public void SetWithEqualValueRaisesNothing()
        {
            var item = new Item();
            var changes = 0;
            item.PropertyChanged += (sender, e) => changes++;
            item.CountEvents("Count");

            item.Count = 3;
            item.Count = 3;

            Assert.Equal(1, changes);
            Assert.Equal(1, item.Events);
        }

        [Fact]
        public void PropertiesStoreUnderTheirOwnNames()
        {
            var item = new Item { Count = 3, Name = "Title" };

            Assert.Equal(3, item._Fields["Count"]);
            Assert.Equal("Title", item._Fields["Name"]);
            Assert.False(item._Fields.ContainsKey("Title"));
        }

        /// <summary>
        /// Here a spans x 2..6 and y 3..8, and b spans x -1..1 and y 6..7. Empty has zero width and
        /// is ignored despite its position. The union is x -1..6 (width 7) and y 3..8 (height 5).
        /// With only empty rectangles, all six values are 0.
        /// </summary>
        [Fact]
        public void SetAreaBoundsNonEmptyRectangles()
        {
            var a = new Item();
            a.SetSize(2, 3, 4, 5);
            var b = new Item();
            b.SetSize(-1, 6, 2, 1);
            var empty = new Item();
            empty.SetSize(-50, -50, 0, 10);
            var area = new Item();

            area.SetArea(new[] { a, b, empty });
            Assert.Equal(new[] { -1, 3, 7, 5, 6, 8 }, new[] { area.X, area.Y, area.Width, area.Height, area.Right, area.Bottom });

            area.SetArea(new[] { empty });
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, new[] { area.X, area.Y, area.Width, area.Height, area.Right, area.Bottom });
        }

        /// <summary>
        /// X and Y move the rectangle and keep its size, while Left and Right move one edge and
        /// keep the other. For example, X=5 gives 5..9, then Left=1 gives width 8.
        /// </summary>
        [Fact]
        public void EdgeSettersKeepTheRectangleConsistent()
        {
            var item = new Item();
            item.SetSize(2, 3, 4, 5);

            item.X = 5;
            Assert.Equal(new[] { 5, 4, 9 }, new[] { item.Left, item.Width, item.Right });
            item.Left = 1;
            Assert.Equal(new[] { 1, 8, 9 }, new[] { item.X, item.Width, item.Right });
            item.Right = 4;
            Assert.Equal(new[] { 1, 3, 4 }, new[] { item.Left, item.Width, item.Right });
            item.Y = 0;
            Assert.Equal(new[] { 0, 5, 5 }, new[] { item.Top, item.Height, item.Bottom });
        }

        [Fact]
        public void TypedCommandConvertsItsParameter()
        {
            var received = 0;
            // The string "-1" is converted to the int -1 with the invariant culture before the
            // action runs.
            new DelegateCommand<int>(n => received = n).Execute("-1");
            Assert.Equal(-1, received);
        }
    }
}
