/*
 * Holds eight static lookup tables, each mapping a four-character uppercase hexadecimal code
 * string to its position within its group. In every table the positions run without gaps from 0 to
 * the entry count minus one, so a value found can index a structure of that size. Keys use the
 * default case-sensitive string comparison, so a lowercase code such as "0f0a" is not found.
 */
using System;
using System.Collections.Generic;

internal class SudComConstantes
{
    /// <summary>
    /// 24 codes with positions 0 to 23; for example "0D00" gives 7 and "1F00" gives 23. Looking up
    /// an absent code with the indexer throws KeyNotFoundException, while TryGetValue returns
    /// false.
    /// </summary>
    internal static Dictionary<String, int> CodesGroupe1 = new Dictionary<string, int>() { 
            {"0001",0}, {"0002",1}, {"0003",2}, {"0004",3}, 
            {"0010",4}, {"0020",5}, {"0040",6}, {"0D00",7},
            {"0100",8}, {"0200",9}, {"0400",10}, {"0800",11},
            {"1001",12}, {"1002",13}, {"1003",14}, {"1004",15}, 
            {"1010",16}, {"1020",17}, {"1040",18}, {"1800",19}, 
            {"1C00",20}, {"1D00",21}, {"1E00",22}, {"1F00",23}
    };
    internal static Dictionary<String, int> CodesGroupe2 = new Dictionary<string, int>() { 
            {"0101",0}, {"0102",1}, {"0103",2}, {"0104",3}, 
            {"0201",4}, {"0202",5}, {"0203",6}, {"0204",7}
    };
    internal static Dictionary<String, int> CodesGroupe3 = new Dictionary<string, int>() { 
            {"0301",0}, {"0302",1}, {"0303",2}, {"0304",3}, 
            {"0401",4}, {"0402",5}, {"0403",6}, {"0404",7}
    };
    /// <summary>
    /// Ten codes, "0F01" through "0F0A", giving positions 0 to 9.
    /// </summary>
    internal static Dictionary<String, int> CodesGroupe4 = new Dictionary<string, int>() { 
            {"0F01",0}, {"0F02",1}, {"0F03",2}, {"0F04",3}, 
            {"0F05",4}, {"0F06",5}, {"0F07",6}, {"0F08",7}, 
            {"0F09",8}, {"0F0A",9}
    };

    internal static Dictionary<String, int> CodesGroupe5 = new Dictionary<string, int>() { 
            {"0501",0}, {"0502",1}, {"0503",2}, {"0504",3}
    };

    internal static Dictionary<String, int> CodesGroupe6 = new Dictionary<string, int>() { 
            {"0601",0}, {"0602",1}, {"0603",2}, {"0604",3},
            {"0C01",4}, {"0C02",5}, {"0C03",6}, {"0C04",7},
            {"0C05",8}, {"0C06",9}
    };


    internal static Dictionary<String, int> CodesGroupe7 = new Dictionary<string, int>() { 
            {"0701",0}, {"0702",1}, {"0703",2}, {"0704",3}, 
            {"0705",4}, {"0706",5}, {"0707",6}, {"0708",7}, 
            {"0709",8}, {"070A",9}
    };

    internal static Dictionary<String, int> CodesGroupe8 = new Dictionary<string, int>() { 
            {"0E01",0}, {"0E02",1}, {"0E03",2}, {"0E04",3}, 
            {"0E05",4}, {"0E06",5}, {"0E07",6}, {"0E08",7},
    };
}
