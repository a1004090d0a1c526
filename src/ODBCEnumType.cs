namespace GarveVik.Finance.Shared
{
    /// <summary>
    /// 编辑模式
    /// <remarks>
    /// 定义在桌面编辑时，编辑模式的枚举值
    /// </remarks>
    /// </summary>
    public enum EditMode
    {
        /// <summary>
        /// 进入增加模式
        /// </summary>
        AddNew = 0,
        /// <summary>
        /// 进入增加下级模式
        /// </summary>
        AddNewSub = 1,
        /// <summary>
        /// 浏览模式
        /// </summary>
        Browse = 2,
        /// <summary>
        /// 记录复制模式
        /// </summary>
        Copy = 3,
        /// <summary>
        /// 记录删除模式
        /// </summary>
        Delete = 4,
        /// <summary>
        /// 记录指针定位到第一条
        /// </summary>
        GoFirst = 5,
        /// <summary>
        /// 记录指针定位到最后一条
        /// </summary>
        GoLast = 6,
        /// <summary>
        /// 记录指针定位到下一条
        /// </summary>
        GoNext = 7,
        /// <summary>
        /// 记录指针定位到上一条
        /// </summary>
        GoPrevious = 8,
        /// <summary>
        /// 记录修改模式
        /// </summary>
        Modify = 9,
        /// <summary>
        /// 记录指针定义状态所指向的记录下移一条
        /// <remarks>
        /// 数据记录行的顺序无影响，专用于对应需要手工定义数据记录在界面上显示次序的字段进行操作。
        /// </remarks>
        /// </summary>
        MoveDown = 10,
        /// <summary>
        /// 记录指针定义状态所指向的记录上移一条
        /// <remarks>
        /// 数据记录行的顺序无影响，专用于对应需要手工定义数据记录在界面上显示次序的字段进行操作。
        /// </remarks>
        /// </summary>
        MoveUp = 11,
        /// <summary>
        /// 刷新数据记录集
        /// </summary>
        Refresh = 12,
        /// <summary>
        /// 表格控件内记录反向选择，当前未选择的行变为选择，当前已选择的行变为未选择
        /// </summary>
        ReverseSelect = 13,
        /// <summary>
        /// 存储记录，保存编辑中的修改结果
        /// </summary>
        Save = 14,
        /// <summary>
        /// 表格控件内记录全选
        /// </summary>
        SelectAll = 15,
        /// <summary>
        /// 查看数据记录属性
        /// </summary>
        ViewProperty = 16
    }//EditMode

    /// <summary>
    /// Values are set explicitly because the listing order differs from the numeric order, so a
    /// state is identified by its number, not its position.
    /// </summary>
    public enum DealState
    {
        /// <summary>
        /// By value the states run Ready 0, Pending 1, Rejected 2, Completed 3, Approved 4, and
        /// comparisons by value follow that order rather than this listing.
        /// </summary>
        Approved = 4,
        Completed = 3,
        Pending = 1,
        /// <summary>
        /// Ready is 0, so default(DealState) and any field that is never assigned start as Ready.
        /// </summary>
        Ready = 0,
        Rejected = 2
    }

    /// <summary>
    /// 打印模式
    /// </summary>
    public enum PrintMode
    {
        /// <summary>
        /// 直接打印
        /// </summary>
        Print = 0,
        /// <summary>
        /// 打印预览
        /// </summary>
        Preview = 1
    }
}
