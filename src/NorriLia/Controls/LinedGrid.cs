/*
 * Draws a scrollable background grid of one-pixel lines spaced GridWidth by GridHeight pixels and
 * shifted by OffsetX and OffsetY. Every EmphasisCount-th line gets EmphasisStroke. RefreshGrid
 * rebuilds all column and row definitions and all line rectangles whenever an offset, a spacing,
 * the render size or Visibility changes. EmphasisCount, NormalStroke and EmphasisStroke are plain
 * properties, so changing them shows only after one of those triggers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using NorriLia;

namespace NorriLia.Controls
{
    public class LinedGrid : Grid
    {
        /// <summary>
        /// Zero turns emphasis off and draws every line in NormalStroke.
        /// </summary>
        public int EmphasisCount { get; set; }

        public System.Windows.Media.Color NormalStroke { get; set; }

        public System.Windows.Media.Color EmphasisStroke { get; set; }

        public double OffsetX
        {
            get { return (double)GetValue(OffsetXProperty); }
            set { SetValue(OffsetXProperty, value); }
        }

        public double OffsetY
        {
            get { return (double)GetValue(OffsetYProperty); }
            set { SetValue(OffsetYProperty, value); }
        }

        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }

        public double GridHeight
        {
            get { return (double)GetValue(GridHeightProperty); }
            set { SetValue(GridHeightProperty, value); }
        }

        public static readonly DependencyProperty OffsetXProperty =
            DependencyProperty.Register("OffsetX", typeof(double), typeof(LinedGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((LinedGrid)sender).RefreshGrid();
                    }));

        public static readonly DependencyProperty OffsetYProperty =
            DependencyProperty.Register("OffsetY", typeof(double), typeof(LinedGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((LinedGrid)sender).RefreshGrid();
                    }));

        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(double), typeof(LinedGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((LinedGrid)sender).RefreshGrid();
                    }));

        public static readonly DependencyProperty GridHeightProperty =
            DependencyProperty.Register("GridHeight", typeof(double), typeof(LinedGrid),
                new PropertyMetadata(
                    (sender, arg) =>
                    {
                        ((LinedGrid)sender).RefreshGrid();
                    }));

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            this.RefreshGrid();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Equals(UIElement.VisibilityProperty))
            {
                this.RefreshGrid();
            }
        }

        protected virtual void RefreshGrid()
        {
            // The method returns early before layout has given the control a size, or when a
            // spacing is zero. In that case the previous definitions and lines stay as they were.
            if (this.ActualWidth == double.NaN || this.ActualWidth == 0 ||
                this.ActualHeight == double.NaN || this.ActualHeight == 0 ||
                GridWidth == double.NaN || GridWidth == 0 ||
                GridHeight == double.NaN || GridHeight == 0)
            {
                return;
            }

            ColumnDefinitions.Clear();

            // The double remainder keeps the sign of OffsetX, which the next block corrects. For
            // example, OffsetX -25 with GridWidth 20 gives -5 and a count of (int)-1.25 = -1. The
            // correction then makes the first column 15 wide and the count -2, which is the floor
            // of -25/20.
            var firstW = OffsetX % GridWidth;

            var widthOffsetCount = (int)(this.OffsetX / this.GridWidth);

            if (firstW < 0)
            {
                firstW += GridWidth;
                widthOffsetCount--;
            }
            
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(firstW),
            });

            // The first column is already in Count, so the loop stops one cell early. For example,
            // ActualWidth 100, firstW 15 and spacing 20 add full columns while Count*20 < 85,
            // giving four full columns (95 pixels in all).
            while (ColumnDefinitions.Count * GridWidth < this.ActualWidth - firstW)
            {
                ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new System.Windows.GridLength(GridWidth),
                });
            }

            // The star column takes whatever width is left, 5 pixels in the example above, so the
            // columns fill the control exactly.
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star),
            });

            RowDefinitions.Clear();

            var firstH = OffsetY % GridHeight;

            var heightOffsetCount = (int)(this.OffsetY / this.GridHeight);

            if (firstH < 0)
            {
                firstH += GridHeight;
                heightOffsetCount--;
            }

            RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(firstH),
            });

            while (RowDefinitions.Count * GridHeight < this.ActualHeight - firstH)
            {
                RowDefinitions.Add(new RowDefinition()
                {
                    Height = new System.Windows.GridLength(GridHeight),
                });
            }

            RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(1, GridUnitType.Star),
            });

            // This removes every child, not only lines drawn earlier, so content placed inside the
            // control is lost on each refresh.
            Children.Clear();

            // Column 0 is skipped, so the first line sits at x = firstW, with one line at the left
            // edge of each later column, the star column included.
            for (var i = 1; i < ColumnDefinitions.Count; i++)
            {
                var g = new Rectangle()
                    {
                        Width = 1,
                        HorizontalAlignment=System.Windows.HorizontalAlignment.Left,
                    };

                if(this.EmphasisCount == 0)
                {
                    g.Fill = new SolidColorBrush(this.NormalStroke);
                }
                else if (((i - widthOffsetCount - 1) % this.EmphasisCount) == 0)
                {
                    g.Fill = new SolidColorBrush(this.EmphasisStroke);
                }
                else
                {
                    g.Fill = new SolidColorBrush(this.NormalStroke);
                }

                // Spanning every row makes each vertical line run the full height of the control.
                Grid.SetRowSpan(g, RowDefinitions.Count);
                Grid.SetColumn(g, i);

                Children.Add(g);
            }

            // Rows follow the same pattern as columns: each line sits on the top edge of a row
            // after the first and spans every column.
            for (var i = 1; i < RowDefinitions.Count; i++)
            {
                var g = new Rectangle()
                {
                    Height = 1,
                    VerticalAlignment = System.Windows.VerticalAlignment.Top,
                };

                if (this.EmphasisCount == 0)
                {
                    g.Fill = new SolidColorBrush(this.NormalStroke);
                }
                else if (((i - heightOffsetCount - 1) % this.EmphasisCount)==0)
                {
                    g.Fill = new SolidColorBrush(this.EmphasisStroke);
                }
                else
                {
                    g.Fill = new SolidColorBrush(this.NormalStroke);
                }
                
                Grid.SetColumnSpan(g, ColumnDefinitions.Count);
                Grid.SetRow(g, i);

                Children.Add(g);
            }
        }
    }
}
