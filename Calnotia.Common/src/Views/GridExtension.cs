/*
 * Shorthand for appending row and column definitions to a Grid; Form uses it to build its two
 * columns and its fixed rows.
 */
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public static class GridExtension
    {
        public static void AddRows(this Grid grid, int nb, GridUnitType gridUnitType = GridUnitType.Auto)
        {
            for (int i = 0; i < nb; i++)
            {
                // Every row gets weight 1 in the given unit, so three Star rows split the height
                // equally.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, gridUnitType) });
            }
        }

        public static void AddColumns(this Grid grid, int nb, GridUnitType gridUnitType)
        {
            for (int i = 0; i < nb; i++)
            {
                // Unlike AddRows, this method gives the unit no default value.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, gridUnitType) });
            }
        }

        public static void AddRow(this Grid grid, double value, GridUnitType unit)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(value, unit) });
        }

        public static void AddColumn(this Grid grid, double value, GridUnitType unit)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(value, unit) });
        }
    }
}
