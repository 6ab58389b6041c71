/*
 * Holds the fields of one WeiHao record as a flat set of auto-properties, with no logic,
 * validation or conversion. Most values are kept as strings, including the ones with Max, Min, Zc
 * and Ry suffixes. Any arithmetic or comparison on them needs parsing first, and a blank or null
 * value is never rejected. The only non-string members are the int WhID, the DateTime CreateTime
 * and the four double YsXs values. Many properties come in groups that share a prefix and differ
 * only by suffix.
 */
using System;
using ValveSql;

namespace ValveEnt
{
    /// <summary>
    /// A new instance has every string property null, WhID and the YsXs doubles at 0, and
    /// CreateTime at DateTime.MinValue until a caller assigns them.
    /// </summary>
    public class WeiHao
    {
        //报价单号
         public string  QuotationNo{get;set;}

        //询价单号
        public string InquiryNo { get; set; }

         /// <summary>
         /// WhID is the only int property, and it has no initializer. An unset instance therefore
         /// reports 0, which cannot be told apart from a real ID of 0.
         /// </summary>
         public int  WhID{get;set;}

        public string ItemName { get; set; }

        //设备物料编码
        public string ItemID{get;set;}

        //客户名称
         public string KhName{get;set;}

         //阀门位号
        public string WhName{get;set;}

         public string ZzYh { get; set; }

         //生成时间
         public System.DateTime  CreateTime{get;set;}

        public string JzLx{get;set;}

         public string JzMcSc{get;set;}

        public string JzMc{get;set;}

        public string FmMc{get;set;}

         public string GdCc { get; set; }

         public string GdGg { get; set; }

         public string Wj { get; set; }

         public string GdBh { get; set; }

         public string Bh { get; set; }

         /// <summary>
         /// KdSetMin and KdSetMax are independent strings. Nothing here checks that either one
         /// parses as a number or that the minimum stays below the maximum.
         /// </summary>
         public string KdSetMin { get; set; }

         public string KdSetMax { get; set; }
        
         public string RdYlDw { get; set; }

        public string RdCcDw{get;set;}

         public string RdFhYc { get; set; }

         /// <summary>
         /// JzLl, FqYl and FhYl each follow the same five-member pattern: a Dw value plus Max, Zc,
         /// Min and Ry, all stored as strings.
         /// </summary>
         public string JzLlDw { get; set; }

         public string JzLlMax { get; set; }

        public string JzLlZc{get;set;}

        public string JzLlMin{get;set;}

        public string JzLlRy{get;set;}

         public string FqYlDw { get; set; }

         public string FqYlMax { get; set; }

        public string FqYlZc{get;set;}

        public string FqYlMin{get;set;}

        public string FqYlRy{get;set;}

        public string FhYlDw { get; set; }

        public string FhYlMax { get; set; }

        public string FhYlZc { get; set; }

        public string FhYlMin { get; set; }

        public string FhYlRy { get; set; }

        /// <summary>
        /// YsXs is the only numeric group and has no Dw member. It defaults to 0 rather than null,
        /// so an unset value reads as a real 0.
        /// </summary>
        public double YsXsMax { get; set; }
        public double YsXsZc { get; set; }
        public double YsXsMin { get; set; }
        public double YsXsRy { get; set; }

        //介质温度信号单位
        public  string JzWdDw{get;set;}

        //介质温度信号范围上限
        public  string JzWdMax{get;set;}

        //介质温度信号范围下限
        public  string JzWdMin{get;set;}

        //介质温度信号范围中值
        public  string JzWdZc{get;set;}

        //介质温度信号范围报警点
        public  string JzWdRy{get;set;}

        //介质密度信号单位
        public string JzMdDw{get;set;}

        //介质密度信号范围上限
        public string JzMdMax{get;set;}

        //介质密度信号范围下限
        public string JzMdMin{get;set;}

        //介质密度信号范围中值
        public string JzMdZc{get;set;}

        //介质密度信号范围报警点
        public string JzMdRy{get;set;}

        /// <summary>
        /// YdNd and Bhzqy repeat the five-member string pattern. Bhzqy declares its members in a
        /// different order, which changes nothing about how each value is stored or read.
        /// </summary>
        public string YdNdDw{get;set;}

        public string YdNdMax{get;set;}

        public string YdNdMin{get;set;}

        public string YdNdZc{get;set;}

        public string YdNdRy{get;set;}

        public string BhzqyMax{get;set;}

        public string BhzqyMin{get;set;}

        public string BhzqyRy{get;set;}

        public string BhzqyZc{get;set;}

        public string BhzqyDw { get; set; }

        /// <summary>
        /// From here on, most members are single strings with no Dw companion.
        /// </summary>
        public string FmLx { get; set; }
        public string FmXh { get; set; }
        public string LlTx { get; set; }
        public string GcTj { get; set; }
        public string FxNj { get; set; }
        public string ECv { get; set; }
        /// <summary>
        /// JsCv, Kd, Zs and Ls are four-member groups with Max, Min, Zc and Ry but no Dw member.
        /// </summary>
        public string JsCvMax { get; set; }
        public string JsCvMin { get; set; }
        public string JsCvZc { get; set; }
        public string JsCvRy { get; set; }
        public string KdMax { get; set; }
        public string KdMin { get; set; }
        public string KdZc { get; set; }
        public string KdRy { get; set; }
        public string ZsMax { get; set; }
        public string ZsMin { get; set; }
        public string ZsZc { get; set; }
        public string ZsRy { get; set; }
        public string LsMax { get; set; }
        public string LsMin { get; set; }
        public string LsZc { get; set; }
        public string LsRy { get; set; }
         //执行器类型
        public string ZxqLx{get;set;}
        //执行器型号
        public string ZxqXh{get;set;}
        public string Slxh{get;set;}
        public string Dwq{get;set;}
        public string JyF{get;set;}
        public string Dcf{get;set;}
        public string XwKg{get;set;}
        public string Fdq{get;set;}
        public string BwF{get;set;}
        public string Qkf{get;set;}
        public string Kpf{get;set;}
        public string CqG{get;set;}
        public string Fwbsq{get;set;}
        public string PdFl{get;set;}
        public string Dxt{get;set;}
        public string Jgj{get;set;}
        public string Dp{get;set;}
        public string SrP{get;set;}

        public string Lng{get;set;}

        public string Jcj{get;set;}

        public string Zhj{get;set;}
        public string ZlsZxq { get; set; }
        public string Sl { get; set; }
        public string Fhz { get; set; }
        public string SjPress { get; set; }
        public string SjTemp { get; set; }
        /// <summary>
        /// The expanded get/set blocks from here on are ordinary auto-properties and behave the
        /// same as the one-line form used above.
        /// </summary>
        public string FLP
        {
            get;
            set;
        }
        public string KC
        {
            get;
            set;
        }
        public string DPC
        {
            get;
            set;
        }
        public string DPT
        {
            get;
            set;
        }
        public string Dip
        {
            get;
            set;
        }
        public string FF
        {
            get;
            set;
        }
        public string FP
        {
            get;
            set;
        }
        public string VV
        {
            get;
            set;
        }
        public string PV
        {
            get;
            set;
        }
        public string PC
        {
            get;
            set;
        }
        public string REV
        {
            get;
            set;
        }
        public string XTP
        {
            get;
            set;  
        }
        public string X
        {
            get;
            set;
        }
        public string Y
        {
            get;
            set;
        }
        public string Z
        {
            get;
            set;
        }
        public string K
        {
            get;
            set;
        }
        public string MO
        {
            get;
            set;
        }
        /// <summary>
        /// ZsMess and LsMess reuse the Zs and Ls prefixes of the groups above but are stored
        /// separately, so setting them leaves those range values unchanged.
        /// </summary>
        public string ZsMess
        {
            get;
            set;
        }
        public string LsMess
        {
            get;
            set;
        }
        /// <summary>
        /// amount is text like the rest, so any totals or comparisons on it require parsing first.
        /// </summary>
        public string amount
        {
            get;
            set;
        }
        public string Country
        {
            get;
            set;
        }
        /// <summary>
        /// Weihao differs from the class name WeiHao only by letter case. C# forbids a member named
        /// exactly like its enclosing type, but this case-different name is allowed. It is also a
        /// separate member from WhName.
        /// </summary>
        public string Weihao
        {
            get;
            set;
        }
        public string xh
        {
            get;
            set;
        }
        public string yongtu
        {
            get;
            set;
        }
        public string Ljyl
        {
            get;
            set;
        }
        public string XlECv
        {
            get;
            set;
        }
        public string XlDj
        {
            get;
            set;
        }
        public string SyYc
        {
            get;
            set;
        }
        public string FzZj
        {
            get;
            set;
        }
        public string SyJz
        {
            get;
            set;
        }
        public string SyCx
        {
            get;
            set;
        }
        public string GbYc
        {
            get;
            set;
        }
        public string FmZl
        {
            get;
            set;
        }
        public string GcYl
        {
            get;
            set;
        }
        public string LjFs
        {
            get;
            set;
        }
        public string FlBz
        {
            get;
            set;
        }
        public string MfmXs
        {
            get;
            set;
        }
        public string FgLx
        {
            get;
            set;
        }
        public string Lx
        {
            get;
            set;
        }
        public string NjZl
        {
            get;
            set;
        }
        public string Ft
        {
            get;
            set;
        }
        public string Fg
        {
            get;
            set;
        }
        public string Nx
        {
            get;
            set;
        }
        public string Mfh
        {
            get;
            set;
        }
        public string Tl
        {
            get;
            set;
        }
        public string Fz
        {
            get;
            set;
        }
      }
}
