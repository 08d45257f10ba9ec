using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Controls;

namespace CourseWork_2course_1smstr
{
    /// <summary>
    /// Turns selected grid rows into labels, one for each DataRowView, with every column value
    /// followed by a space; any other item is skipped, so the result can be shorter than the input.
    /// </summary>
    class ToListConverter
    {
        internal List<Label> Convert(IList selectedItems)
        {
            List<Label> list = new List<Label>();
            for (int i = 0; i < selectedItems.Count; ++i)
            {
                DataRowView rowView = selectedItems[i] as DataRowView;
                if (rowView != null)
                {
                    object[] items = rowView.Row.ItemArray;
                    Label l = new Label();
                    foreach (var item in items)
                    {
                        // Content starts as null, and adding a string to null yields just the
                        // string, so a row (3, Ring, 120) becomes "3 Ring 120 ".
                        l.Content += item.ToString() + " ";
                    }
                    list.Add(l);
                }
            }
            return list;
        }
    }
}
