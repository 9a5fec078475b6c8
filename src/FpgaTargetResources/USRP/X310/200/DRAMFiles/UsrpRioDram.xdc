# DRAM bank 0 constraints, USRP X310 200
set_property PACKAGE_PIN AB12 [get_ports DramBank0Clk]
create_clock -period 5.000 [get_ports DramBank0Clk]
