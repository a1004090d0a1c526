namespace GarveVik.Finance.Shared
{
    /// <summary>
    /// 业务维护界面接口
    ///     用于标准化各个业务界面
    /// </summary>
    public interface IBusinessMaintenance
    {
        /// <summary>
        /// 建立权限和交易控制机制
        /// </summary>
        void BuildMainGrid();
        /// <summary>
        /// 建立树形条目集合
        /// </summary>
        void BuildTreeGrid();
        /// <summary>
        /// 关闭并清除界面控件
        /// </summary>
        void Close();
        /// <summary>
        /// 导出当前窗口的数据
        /// </summary>
        void Export();
        /// <summary>
        /// 装入主界面数据
        /// </summary>
        void FillMainGrid();
        /// <summary>
        /// 装入树形界面章节数据
        /// </summary>
        void FillTreeGrid();
        /// <summary>
        /// 界面通用控件初始化
        ///    建立交易权限控制机制
        ///    建立事件往来机制
        ///    初始化用户界面
        /// </summary>
        void InitializeCommonControl();
        /// <summary>
        /// 调用主维护界面
        /// </summary>
        void Maintenance();
        /// <summary>
        /// 刷新主界面数据
        /// </summary>
        void Refresh();
        /// <summary>
        /// 设置会计账套、会计月、登录用户等通用控件
        /// </summary>
        void SetCommonControl();
    }
}
