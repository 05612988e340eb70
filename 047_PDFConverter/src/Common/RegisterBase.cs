/*
 * Serializable data holders for a client's machine identifiers and for the registration code
 * passed between server and client, carrying product and license type.
 */
using System;

namespace Common
{
    [Serializable]
    //客户机器码
    public class MachineCodeBase
    {
        //cpu id
        public string _str_cpu_id;
        //视卡 id
        public string _str_board_id;
    }


    //注册码(用于服务端和客户端传递)
    [Serializable]
    public class RegisterCodeBase
    {
        //魔术字，用于标识是本系统的，标识交给对方系统的数据授权时使用。
        public string _magic_string;
        //客户机器码
        public string _str_machine_code;

        //产品类型
        public ProductType _product_typpe;

        //授权类型
        public LicenseType _license_tpye;
    }
}
