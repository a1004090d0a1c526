namespace GarveVik.Finance.Shared
{
    //程序的权限定义
    
    public enum JurisdictionalArea
    {
        //定义权限所对应的区域枚举
        /// <summary>
        /// 主管区室名称，INI文件缺省名称
        /// </summary>
        Division = 0,
        /// <summary>
        /// 主管科室名称，INI文件缺省名称
        /// </summary>
        DivisionManager = 1,
        /// <summary>
        /// 主管部门名称，INI文件缺省名称
        /// </summary>
        Supervisor = 2
    }
}
