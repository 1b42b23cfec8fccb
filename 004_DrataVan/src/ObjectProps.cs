/*
 * Builds two static lookup tables that describe which properties each object kind carries. The
 * static constructor fills both tables once. props holds one ObjectsProperty array per object
 * kind. Each entry pairs a property fetched with BACnetProperties.GetProperty with a ValueType
 * and, for some enumerated entries, an ordered list of names. prop holds plain int arrays of
 * property numbers, with its rows in the same object-kind order. Both tables are indexed by the
 * object index that is also passed to BACnetObjects.GetObject, so row 3 of each table belongs to
 * the kind whose name comes from BACnetObjects.GetObject(3).
 */
using System;

namespace DrataVan
{
    /// <summary>
    /// Has no instance members. All of its data lives in two static fields, shared by every caller
    /// in the process.
    /// </summary>
    class ObjectProps
    {
        /// <summary>
        /// Indexed first by object index (0 to 24), then by position within that kind's list. Every
        /// non-empty row starts with properties 75 (ObjectIdentifier), 77 (CharString) and 79
        /// (Enumerated, carrying the kind's own name) and ends with 168 (CharString). Rows 16, 21
        /// and 22 are zero-length arrays rather than null, so a loop over them runs zero times,
        /// while an index of 25 or more throws IndexOutOfRangeException. The field is public and
        /// not readonly, so any code can replace it or edit its rows, and every reader sees the
        /// change.
        /// </summary>
        public static ObjectsProperty[][] props;
        /// <summary>
        /// Holds raw property numbers, with 25 rows in the same object-kind order as props. For
        /// acc-dr (row 0), the numbers repeat in order the arguments given to
        /// BACnetProperties.GetProperty in props[0]. So prop[0][3] is 85, and props[0][3] was built
        /// from GetProperty(85). Like props, it is public, static and not readonly, so any change
        /// made through it is visible to all readers.
        /// </summary>
        public static int[][] prop;
        /// <summary>
        /// Runs once, before the first access to either field, and fills props before prop. Neither
        /// table reads the other, so their order does not matter. It calls
        /// BACnetProperties.GetProperty and BACnetObjects.GetObject/GetObjects for nearly every
        /// entry, so those must work by the time ObjectProps is first touched. If any of those
        /// calls throws, the runtime surfaces a TypeInitializationException, and ObjectProps cannot
        /// be used for the rest of the process.
        /// </summary>
        static ObjectProps()
        {
            // Each entry is new ObjectsProperty(property, valueType[, names]), and any names array
            // keeps its list order. For example, the property 36 list runs normal, fault,
            // offnormal, high-limit, low-limit, so offnormal sits at position 2. Property 79's
            // list holds one name, BACnetObjects.GetObject(i).name, where i equals the row index:
            // row 8 uses GetObject(8) and row 23 uses GetObject(23). The same number can carry a
            // different ValueType per row. Property 85 is Real for acc-dr, Enumerated
            // inactive/active for ana-in, Boolean for av-cp, Unsigned for bi and Null for cal, so
            // a type lookup needs the row as well as the number.
            props = new ObjectsProperty[][]
            {
                //acc-dr
                new ObjectsProperty[]
                {
                    // Base
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(0).name}),

                    //Non
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),

                    //Cov
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                                        
                    //Event
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error"  }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),

                    //obj
                    new ObjectsProperty(BACnetProperties.GetProperty(118),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(117),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(69),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(65),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(106),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(22),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(45),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(59),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(25),ValueType.Real),   
                    new ObjectsProperty(BACnetProperties.GetProperty(52),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),

                    //for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)

                },

                //acc-em
                new ObjectsProperty[]
                {
                    // Base
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(1).name}),

                    //Non
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),

                    //Cov
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    
                    //Event
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    
                    //obj
                     new ObjectsProperty(BACnetProperties.GetProperty(117),ValueType.Enumerated),
                     new ObjectsProperty(BACnetProperties.GetProperty(69),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(65),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(106),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),
                     new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(22),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                     new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                     new ObjectsProperty(BACnetProperties.GetProperty(45),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(59),ValueType.Real),
                     new ObjectsProperty(BACnetProperties.GetProperty(25),ValueType.Real),   
                     new ObjectsProperty(BACnetProperties.GetProperty(52),ValueType.BitString),
                     new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                     new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                     new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),

                     //for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },

                //acc-cpi
                new ObjectsProperty[]
                {
                    // Base
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(2).name}),

                    //Non
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),

                    //Cov
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
          
                    //Event
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    
                    //obj
                    new ObjectsProperty(BACnetProperties.GetProperty(117),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(22),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(45),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(59),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(25),ValueType.Real),   
                    new ObjectsProperty(BACnetProperties.GetProperty(52),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    
                    //for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                    
                },

                //ana-in
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(3).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Enumerated,new String[]{"inactive","active"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(84),ValueType.Enumerated,new String[]{"normal","reverse"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(46),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(4),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(16),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(15),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(115),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(33),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(114),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),      
                    new ObjectsProperty(BACnetProperties.GetProperty(6),ValueType.Enumerated,new String[]{"inactive", "active" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
      
                    //for mul props
        
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
      
                },
  
      
      
      
                  //ana-out
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(4).name}),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Enumerated,new String[]{"inactive","active"}),//Non
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),//Non
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),//Non
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),//Cov
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(84),ValueType.Enumerated,new String[]{"normal","reverse"}),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(46),ValueType.CharString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(4),ValueType.CharString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(16),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(15),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(115),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(33),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(114),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(66),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(67),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Enumerated,new String[]{"inactive","active"}),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(40),ValueType.Enumerated,new String[]{"inactive", "active" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),//obj

                    //for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
   
				
                //ana-val
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(5).name}),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Enumerated,new String[]{"inactive","active"}),//Non
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),//Non
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),//Cov
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(46),ValueType.CharString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(4),ValueType.CharString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(16),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(15),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(115),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(33),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(114),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(66),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(67),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Enumerated,new String[]{"inactive","active"}),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(6),ValueType.Enumerated,new String[]{"inactive", "active" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),//Event
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),//obj

                    //for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),//for mul props
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		//for mul props
                    
                },

                //av-cp
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(6).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(23),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },

                //av-ms
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(7).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(47),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(9),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(2),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(3),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },
   
				//dev
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(8).name}),//Base
                    new ObjectsProperty(BACnetProperties.GetProperty(112),ValueType.Enumerated,new String[]{"operational", "operational-read-only", "download-required","download-in-progress","non-operational","backup-in-progress" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(121),ValueType.CharString),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(120),ValueType.Unsigned),//obj
                    new ObjectsProperty(BACnetProperties.GetProperty(70),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(44),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(12),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(58),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(98),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(139),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(97),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(96),ValueType.Enumerated,BACnetObjects.GetObjects()),
                    new ObjectsProperty(BACnetProperties.GetProperty(76),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(63),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(107),ValueType.Enumerated,new String[]{"segmented-both","segmented-transmit", "segmented-receive", "no-segmentation" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(167),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(122),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(5),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(57),ValueType.Time),
                    new ObjectsProperty(BACnetProperties.GetProperty(56),ValueType.Date),
                    new ObjectsProperty(BACnetProperties.GetProperty(119),ValueType.Signed),
                    new ObjectsProperty(BACnetProperties.GetProperty(24),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(10),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(11),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(73),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(116),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(64),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(63),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(30),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(155),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(154),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(157),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(153),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(152),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(172),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(170),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(169),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(171),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
   
                //nc
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(9).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(37),ValueType.Enumerated,new String[]{"change-of-bitstring","change-of-state","change-of-value","command-failure","floating-limit","out-of-range","change-of-life-safety","extended","buffer-ready","unsigned-range" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(83),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(78),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },
   
                //file
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(10).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(43),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(42),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(71),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(13),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(99),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(41),ValueType.Enumerated,new String[]{"record-access","stream-access"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(141),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //cal
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(11).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(53),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //lp
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(12).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(118),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(82),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(60),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(19),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(21),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(20),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(109),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(108),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(2),ValueType.Enumerated,new String[]{"direct","reverse"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(93),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(94),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(49),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(50),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(26),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(27),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(14),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(61),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(68),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(88),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(22),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(34),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //bi
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(13).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(74),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(110),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(7),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(39),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //bo
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(14).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(74),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(110),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(40),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //msi
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(15).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(1),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(102),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
                //mso
                new ObjectsProperty[0],

                //ms-i
                new ObjectsProperty[]
                {	
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(17).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(32),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(123),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(38),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(174),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(54),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(88),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },

                //trend log multiple
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(18).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(136),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(150),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(125),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(151),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(135),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(149),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(124),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(146),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(78),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(147),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(148),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },

                //trend log
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(19).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(74),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(110),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(87),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(104),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(7),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(39),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)
                },
  
                //loop
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(20).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(133),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(142),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(143),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(132),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(134),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(128),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(127),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(144),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(126),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(131),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(141),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(145),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(137),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(140),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(173),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString),

                },

                new ObjectsProperty[0],

                new ObjectsProperty[0],

                //mult-val
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(23).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(31),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(187),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(117),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(185),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(65),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(192),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(190),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(191),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(184),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(183),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(186),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(45),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(59),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(182),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(52),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                },
   
				
                //mult-cpval
                new ObjectsProperty[]
                {
                    new ObjectsProperty(BACnetProperties.GetProperty(75),ValueType.ObjectIdentifier),
                    new ObjectsProperty(BACnetProperties.GetProperty(77),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(79),ValueType.Enumerated,new String[]{BACnetObjects.GetObject(24).name}),
                    new ObjectsProperty(BACnetProperties.GetProperty(28),ValueType.CharString),
                    new ObjectsProperty(BACnetProperties.GetProperty(85),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(181),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(111),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(36),ValueType.Enumerated,new String[]{"normal","fault","offnormal","high-limit","low-limit" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(103),ValueType.Enumerated,new String[]{"no-fault-detected","no-sensor","over-range","under-range","open-loop","shorted-loop","no-output","unreliable-other","process-error","multi-state-fault","configuration-error" }),
                    new ObjectsProperty(BACnetProperties.GetProperty(81),ValueType.Boolean),
                    new ObjectsProperty(BACnetProperties.GetProperty(117),ValueType.Enumerated),
                    new ObjectsProperty(BACnetProperties.GetProperty(188),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(176),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(177),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(189),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(179),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(178),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(22),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(180),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(17),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(113),ValueType.Unsigned),
                    new ObjectsProperty(BACnetProperties.GetProperty(45),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(59),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(25),ValueType.Real),
                    new ObjectsProperty(BACnetProperties.GetProperty(52),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(35),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(0),ValueType.BitString),
                    new ObjectsProperty(BACnetProperties.GetProperty(72),ValueType.Enumerated,new String[]{"alarm","event",   "ack-notification"}),
                    new ObjectsProperty(BACnetProperties.GetProperty(130),ValueType.Null),
                    new ObjectsProperty(BACnetProperties.GetProperty(168),ValueType.CharString)		
                }

            };
            // Rows follow the same object-kind order as props, with the comment above each row
            // naming the kind, and rows 21 and 22 are empty. Every non-empty row begins with 75,
            // 77, 79 and ends with 168. For acc-dr, prop[0] = {75, 77, 79, 85, 28, 31, 111, ...}
            // matches position by position the GetProperty arguments used for props[0]. So
            // prop[0][6] = 111 pairs with the BitString entry at props[0][6]. Adding a property to
            // a kind means editing both the props row and the matching row here if they are to
            // stay aligned by position.
            prop = new int[][]{
                //acc-dr
                new int[]{75,77,79,85,28,31,111,36,103,81,118,117,69,65,106,22,113,17,45,59,25,52,35,0,72,130,168},
                //acc-em
                new int[]{75,77,79,85,28,31,111,36,103,81,117,69,65,106,87,104,22,113,17,45,59,25,52,35,0,72,130,168},
                //acc-cpi
                new int[]{75,77,79,85,28,111,36,103,81,117,87,104,22,113,17,45,59,25,52,35,0,72,130,168},
                //ana-in
                new int[]{75,77,79,85,28,31,111,36,103,81,84,46,4,16,15,115,33,114,113,17,6,35,0,72,130,168},
                //ana-out
                new int[]{75,77,79,85,28,31,111,36,103,81,84,46,4,16,15,115,33,114,66,67,87,104,113,17,40,35,0,72,130,168},
                //ana-val
                new int[]{75,77,79,85,28,111,36,103,81,46,4,16,15,115,33,114,66,67,87,104,113,17,6,35,0,72,130,168},
                //av-cp
                new int[]{75,77,79,28,85,23,168},
                //av-ms
                new int[]{75,77,79,28,85,47,9,2,3,168},
                //dev
                new int[]{75,77,79,112,121,120,70,44,12,58,28,98,139,97,96,76,63,107,167,122,5,57,56,119,24,10,11,73,116,64,63,30,155,154,157,153,152,172,170,169,171,168},
                //nc
                new int[]{75,77,79,28,37,72,83,78,36,35,0,17,130,168},
                //file
                new int[]{75,77,79,28,43,42,71,13,99,41,141,168},
                //cal
                new int[]{75,77,79,28,53,85,168},
                //lp
                new int[]{75,77,79,85,28,111,36,103,81,118,82,60,19,21,20,109,108,2,93,94,49,50,26,27,14,61,68,88,22,113,17,34,35,0,72,130,168},
                //bi
                new int[]{75,77,79,85,28,31,111,36,103,81,74,110,113,17,7,39,35,0,72,130,168},
                //bo
                new int[]{75,77,79,85,28,31,111,36,103,81,74,110,87,104,113,17,40,35,0,72,130,168},
                //msi
                new int[]{75,77,79,28,17,36,1,102,168},
                //mso 
                new int[]{75,77,79,92,90,100,29,91,28,48,111,103,81,168},
                //ms-i 
                new int[]{75,77,79,85,28,32,123,38,174,54,88,111,103,81,168},
                //trend Log Multiple 
                new int[]{75,77,79,136,150,125,151,135,149,28,124,146,78,147,148,168},
                //tredn Log
                new int[]{75,77,79,85,28,111,36,103,81,74,110,87,104,113,17,7,39,35,0,72,130,168},
                //loop
                new int[]{75,77,79,28,133,142,143,132,134,128,127,144,126,131,141,145,137,140,173,36,17,35,0,72,130,168},
                new int[0],
                new int[0],
                //mult-val
                new int[]{75,77,79,85,28,31,111,36,103,81,187,117,185,65,192,190,191,184,183,186,45,59,182,17,113,52,35,0,72,130,168},
                //mult-cpval
                new int[]{75,77,79,28,85,181,111,36,103,81,117,188,176,177,189,179,178,22,180,17,113,45,59,25,52,35,0,72,130,168}
            };
        }
    }
}
