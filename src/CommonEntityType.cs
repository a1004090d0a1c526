namespace GarveVik.Finance.Shared
{
    /// <summary>
    /// 定义会计应用系统的基本类别枚举值
    /// </summary>
    public enum CommonEntityType
    {
        /// <summary>
        /// 固定资产增加方式
        /// </summary>
        AddMode = 1,
        /// <summary>
        /// 固定资产减少方式
        /// </summary>
        AssetReduceMode = 2,
        /// <summary>
        /// 固定资产调拨方式
        /// </summary>
        StockTransferMode = 3,
        /// <summary>
        /// 购置类型
        /// </summary>
        AddType = 4,
        /// <summary>
        /// 变更方式
        /// </summary>
        ChangeStyle = 5,
        /// <summary>
        /// 车辆合规标志
        /// </summary>
        VehicleAuthorized = 6,
        /// <summary>
        /// 土地房屋用途
        /// </summary>
        AreaPurpose = 7,
        /// <summary>
        /// 土地房屋产权性质
        /// </summary>
        AreaProperty = 8,
        /// <summary>
        /// 固定资产类型
        /// </summary>
        AssetStyle = 9,
        /// <summary>
        /// 固定资产主要用途
        /// </summary>
        AssetPurpose = 10,
        /// <summary>
        /// 辖属科目关系类型，如领用会计人员
        /// </summary>
        AdminSubjectRelation = 11,
        /// <summary>
        /// 会计制度
        /// </summary>
        AccountantSystem = 12,
        /// <summary>
        /// 使用情况
        /// </summary>
        UsedStatus = 13,
        /// <summary>
        /// 预算类型
        /// </summary>
        BudgetModality = 14,
        /// <summary>
        /// 计量单位
        /// </summary>
        Unit = 15,
        /// <summary>
        /// 企业经济性质
        /// </summary>
        EnterpriseProperty = 16,
        /// <summary>
        /// 预算级次,如基层预算单位，一级预算单位，二级预算单位，三级预算单位
        /// </summary>
        BudgetAdminLevel = 17,
        /// <summary>
        /// 供应商/用煤单位类别
        /// </summary>
        ProviderType = 18,
        /// <summary>
        /// 库存入库估价方式
        /// </summary>
        StockValuateMode = 19,
        /// <summary>
        /// 固定资产类型国标
        /// </summary>
        AssetTypeGB = 20,
        /// <summary>
        /// 资金来源
        /// </summary>
        BankrollSource = 21,
        /// <summary>
        /// 债务处理方式
        /// </summary>
        TreatmentType = 22,
        /// <summary>
        /// 贷款类型
        /// </summary>
        LendType = 23,
        /// <summary>
        /// 投资计划申请方式
        /// </summary>
        PlanApply = 24,
    }
}
