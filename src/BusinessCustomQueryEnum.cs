namespace GarveVik.Finance.Shared
{
    /// <summary>
    /// 经营统计查询配置枚举
    /// </summary>
    public class BusinessCustomQueryEnum
    {
        /// <summary>
        /// 统计函数类型
        /// </summary>
        public enum FunctionEnum { SUM = 1, MAX = 2, MIN = 3, AVG = 4 }
        /// <summary>
        /// 条件连接符类型   -- AND [与]    OR [或]
        /// </summary>
        public enum ConjunctionEnum { AND = 1, OR = 2 }

        /// <summary>
        /// 条件连接符类型
        /// －AND [与]    OR [或]
        /// </summary>
        /// <param name="conjunctionEnum"></param>
        /// <returns></returns>
        public static string ConjunctionEnumDescription(ConjunctionEnum conjunctionEnum)
        {
            // Starts empty so any value outside AND and OR, such as a cast from 0 or 3, returns an
            // empty label instead of throwing.
            string vduReturn = string.Empty;
            // The labels are fixed Chinese display text; new ConjunctionEnum members need a case
            // here or they show as blank.
            switch (conjunctionEnum)
            {
                case ConjunctionEnum.AND:
                    vduReturn = "与";
                    break;
                case ConjunctionEnum.OR:
                    vduReturn = "或";
                    break;
                default:
                    break;
            }
            return vduReturn;
        }

        /// <summary>
        /// 统计函数类型
        /// SUM   MAX   MIN   AVG
        /// </summary>
        /// <param name="functionEnum"></param>
        /// <returns></returns>
        public static string FunctionEnumDescription(FunctionEnum functionEnum)
        {
            // Undefined FunctionEnum values, including the default 0 since numbering starts at 1,
            // fall through to an empty label.
            string vduReturn = string.Empty;
            // Case order does not matter; each member maps to exactly one label, so adding a
            // function means adding its case here.
            switch (functionEnum)
            {
                case FunctionEnum.AVG:
                    vduReturn = "平均值";
                    break;
                case FunctionEnum.MAX:
                    vduReturn = "最大值";
                    break;
                case FunctionEnum.MIN:
                    vduReturn = "最小值";
                    break;
                case FunctionEnum.SUM:
                    vduReturn = "总和值";
                    break;
                default:
                    break;
            }
            return vduReturn;
        }

        /// <summary>
        /// 主结果集查询配置显示排序顺序
        /// ASC [正序]        DESC [倒序]
        /// </summary>
        public enum OrderByEnum { ASC = 1, DESC = 2 }
    }
}
