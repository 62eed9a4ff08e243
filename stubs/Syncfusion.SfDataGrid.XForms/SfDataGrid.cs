// Stand-in for the Syncfusion.SfDataGrid.XForms library (not served here): the grid lays out a
// header row and one row of labels per item, each cell the item's property named by MappingName.
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum ColumnSizer
    {
        Star
    }

    public class GridTextColumn
    {
        public string HeaderText { get; set; }
        public string MappingName { get; set; }
    }

    public class SfDataGrid : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfDataGrid), null,
                propertyChanged: (grid, oldValue, newValue) => ((SfDataGrid)grid).LayOut());

        public SfDataGrid()
        {
            Columns.CollectionChanged += (sender, e) => LayOut();
        }

        public ObservableCollection<GridTextColumn> Columns { get; } = new ObservableCollection<GridTextColumn>();
        public ColumnSizer ColumnSizer { get; set; }
        /// <summary>
        /// AutoGenerateColumns, ColumnSizer and the Allow flags are stored and never read here; the
        /// real grid acts on them, so this stub shows only the declared Columns and never sorts.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowMultiSorting { get; set; }
        public bool AllowPullToRefresh { get; set; }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        void LayOut()
        {
            Children.Clear();
            var header = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (var column in Columns)
                header.Children.Add(new Label { Text = column.HeaderText, FontAttributes = FontAttributes.Bold });
            Children.Add(header);
            if (!(ItemsSource is IEnumerable items))
                return;
            foreach (var item in items)
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                foreach (var column in Columns)
                {
                    var value = item.GetType().GetProperty(column.MappingName)?.GetValue(item);
                    row.Children.Add(new Label { Text = value?.ToString() });
                }
                Children.Add(row);
            }
        }
    }
}
