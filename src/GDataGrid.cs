/*
 * A DataGrid whose constructor makes the cells read-only and allows only one selection at a time.
 */
using System.Windows.Controls;

namespace GSignatureApplication
{
    /// <summary>
    /// 文件列表：只读、单选，双击打开所选文件
    /// </summary>
    public class GDataGrid : DataGrid
    {
        public GDataGrid()
        {
            IsReadOnly = true;
            SelectionMode = DataGridSelectionMode.Single;
        }
    }
}
