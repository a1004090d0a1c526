namespace GarveVik.Finance.Shared
{
    //当前程序的使用者类型分类
    public enum ApplicationEdition
    {
        /// <summary>
        /// 主管区室名称，INI文件缺省名称
        /// </summary>
        Division = 1,
        /// <summary>
        /// 主管科室名称，INI文件缺省名称
        /// </summary>
        DivisionManager = 2,
        /// <summary>
        /// 主管部门名称，INI文件缺省名称
        /// </summary>
        Supervisor = 3,
        /// <summary>
        /// 常规版本
        /// </summary>
        Regular = 0
    }   
   
}
