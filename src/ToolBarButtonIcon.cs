/*
 * Names the icons a toolbar button can carry. No member sets a value, so each one gets its
 * position counting from zero: AddNew is 0, AddNewSub is 1 and AdjustAll is 2.
 */
using System;

namespace GarveVik.Finance.Shared
{
    /// <summary>
    /// 工具条按钮的图标枚举类型
    /// </summary>
    public enum ToolBarButtonIcon
    {
        /// <summary>
        /// 增加新记录
        /// </summary>
        AddNew,
        /// <summary>
        /// 增加子记录
        /// </summary>
        AddNewSub,
        /// <summary>
        /// Adding, removing or reordering a member shifts the number of every member after it, so
        /// any stored or compared number would then mean a different icon.
        /// </summary>
        AdjustAll,
        Audit,
        BackUp,
        Balance,
        BarCode,
        Calculate,
        Cancel,
        ChangePerson,
        Checked,
        Copy,
        Cut,
        Database,
        Delete,
        DeleteRow,
        DeleteUser,
        Detail,
        Excel,
        Exit,
        Export,
        Filter,
        Find,
        First,
        FolderClose,
        FolderOpen,
        Formula,
        Function,
        Group,
        Help,
        Import,
        InsertRow,
        Last,
        Manager,
        Modify,
        MoveDown,
        MoveDown2,
        MoveUp,
        MoveUp2,
        Next,
        Password,
        Preview,
        Previous,
        Print,
        Recover,
        Refresh,
        Reject,
        Repeat,
        Report,
        Right,
        /// <summary>
        /// 存储
        /// </summary>
        Save,
        Select,
        Sort,
        Sum,
        User,
        Void,
        VoucherCommon,
        VoucherPost,
        VoucherPunch,
        VoucherSettle,
        /// <summary>
        /// VoucherSettle1 is a separate member, numbered one above VoucherSettle.
        /// </summary>
        VoucherSettle1,
        ZoomIn,
        /// <summary>
        /// ZoomOut comes last, so it holds the highest value, 62.
        /// </summary>
        ZoomOut
    }
}
